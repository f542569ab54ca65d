/*
 * An enemy plays its walk animation until its first shootDino trigger hit. It then chases player
 * and attacks while it has taken fewer than 4 hits, and the fourth hit broadcasts die. Animations
 * reach receivers such as animationgino by BroadcastMessage.
 */
using UnityEngine;


public class dinomove : MonoBehaviour {


    bool damage;
    public GameObject player;
    bool isDead;
    public int bulletcounter;
    float movespeed = 5f;

	// Use this for initialization
	void Start () {
        damage = false;
        isDead = false;

            if (damage == false)
            {

                BroadcastMessage("Walk", SendMessageOptions.DontRequireReceiver);
            }
        
	}
	
	// Update is called once per frame
	void Update () {

        // bulletcounter reaches 4 on the dying hit, so the chase stops for good; later hits only
        // raise it further.
        if (bulletcounter < 4 && damage == true)
        {
            if (isDead == false)
            {
                BroadcastMessage("Run", SendMessageOptions.DontRequireReceiver);
            }
            var distance = Vector3.Distance(transform.position, player.transform.position);
            // Movement stops within 2 units and the attack starts under 4. So between those
            // distances, at 3 for example, the dinosaur both closes in and broadcasts Fire every
            // frame.
            if (distance > 2)
            {
                Quaternion lookRotation = Quaternion.LookRotation(player.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 100f);

                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, Time.deltaTime * movespeed);
            }

            if( distance < 4)
            {
            
                BroadcastMessage("Fire",SendMessageOptions.DontRequireReceiver);
               
            }
        }
	}

    void OnTriggerEnter(Collider col)
    {
        
        if (col.tag == "shootDino")
        {
            damage = true;
            print("damagesdjkfldsjalfdjsklfjlkaj");
            bulletcounter++;

            if(bulletcounter == 4)
            {
                isDead = true;
                // RequireReceiver logs an error when nothing on this object or its children has a
                // die method.
                BroadcastMessage("die", SendMessageOptions.RequireReceiver);
            }
           
            
            
         
            
        }

}

    void DestroyEnemy()
    {

    }
 }
