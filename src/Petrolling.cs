/*
 * An enemy patrols waypoints while attack is false. Once attack is true, it chases the object
 * tagged Player and plays its attack when within AttackingDistance. Animation changes go out by
 * BroadcastMessage to this object and its children, where animationgino has matching methods.
 * Update does not move the enemy directly; each frame it schedules MoveWayPoint or MoveToPlayer
 * through Invoke with a short delay.
 */
using UnityEngine;

public class Petrolling : MonoBehaviour {
    public GameObject[] WayPoints;
    private Transform target;
    private int waypoint_Number;
    public float MoveSpeed;
    public Transform final_Target;
    public bool attack;
    bool death;
    public float AttackingDistance;
    /// <summary>
    /// Every enemy's Start overwrites this, so it refers to whichever enemy started last.
    /// </summary>
    public static Petrolling instance;
    public float speed = 2.0f;
	// Use this for initialization
	void Start () {


        instance = this;
        attack = false;
        final_Target = GameObject.FindGameObjectWithTag("Player").transform;
        BroadcastMessage("Walk", SendMessageOptions.DontRequireReceiver);

    }
	
	// Update is called once per frame
	void Update () {

        if (attack == false)
        {
            Invoke("MoveWayPoint", 0.001f);
        }

        if (attack == true)
        {
            Invoke("MoveToPlayer",0.1f);
        }



       
	}
    void MoveWayPoint()
    {

        // A waypoint within 4 units counts as reached. The index wraps at 3, so only entries 0, 1
        // and 2 of WayPoints are visited, in that order.
        var dest =  Vector3.Distance(transform.position, WayPoints[waypoint_Number].transform.position);

        if (dest > 4)
        {
            BroadcastMessage("Walk", SendMessageOptions.DontRequireReceiver);
            Quaternion lookRotation = Quaternion.LookRotation(WayPoints[waypoint_Number].transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * speed);
            transform.position = Vector3.MoveTowards(transform.position, WayPoints[waypoint_Number].transform.position, Time.deltaTime * MoveSpeed);
        }
        if (dest <= 4)
        {
            waypoint_Number = waypoint_Number + 1;

            if (waypoint_Number >=3)
            {
                waypoint_Number = 0;
            }
        }
        
    }

    void MoveToPlayer()
    {
        CancelInvoke("MoveToTarget");
        CancelInvoke("ChangeWayPoints");


        float distance = Vector3.Distance(transform.position, final_Target.position);

        if (distance >= AttackingDistance)
        {
            BroadcastMessage("Run", SendMessageOptions.DontRequireReceiver);
            transform.LookAt(final_Target.position);
            // The chase moves at twice MoveSpeed and turns instantly to face the player.
            transform.position = Vector3.MoveTowards(transform.position, final_Target.position, Time.deltaTime * MoveSpeed*2);
        }

       else if(distance <= AttackingDistance)
        {
         // Inside the range the enemy stops moving, and a tenth of a second later EnemyFire faces
         // the player and broadcasts Fire.
         Invoke("EnemyFire",0.1f);
        }
        
       
    }

    void EnemyFire()
    {
        transform.LookAt(final_Target.position);
        BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
    }
}
