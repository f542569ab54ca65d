using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Events;

/// <summary>
/// Walks a dinosaur around its waypoints and, once shot, charges the player.
/// </summary>
public class  TrifficControl: MonoBehaviour
{

    public GameObject[] waypoints;
    public int CurrentIndex;
    public int bulletCounter;
    bool attacking = false;
    public GameObject Player;
    public static TrifficControl instance;
    public float MoveSpeed = 5;
    private bool Attack;

   
	void Start ()
    {
        attacking = false;
        Attack = true;
	}
	
	
	void Update ()
    {
        float num = Vector3.Distance(base.transform.position, this.waypoints[this.CurrentIndex].transform.position);
        if (!this.attacking)
        {
            // Waypoints count as reached within 1 unit; the index wraps to 0 after the last one.
            if (num > 1f)
            {
                base.BroadcastMessage("Walk", SendMessageOptions.DontRequireReceiver);
                Quaternion to = Quaternion.LookRotation(this.waypoints[this.CurrentIndex].transform.position - base.transform.position);
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, to, Time.deltaTime * 50f);
                base.transform.position = Vector3.MoveTowards(base.transform.position, this.waypoints[this.CurrentIndex].transform.position, Time.deltaTime * this.MoveSpeed);
            }
            if (num <= 1f)
            {
                if (this.CurrentIndex < (this.waypoints.Length - 1))
                {
                    this.CurrentIndex++;
                }
                else
                {
                    this.CurrentIndex = 0;
                }
            }
        }
        float num2 = Vector3.Distance(base.transform.position, this.Player.transform.position);

        if (attacking == true)
        {
            BroadcastMessage("Run", SendMessageOptions.DontRequireReceiver);

            // Keeps charging until within 10 units, then stops charging and plays the attack
            // animation once.
            if (num2 > 10)
            {
                Quaternion jinx = Quaternion.LookRotation(Player.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, jinx, Time.deltaTime * 50f);

                transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, Time.deltaTime * MoveSpeed);
            }

            if (num2 <= 10)
            {
                attacking = false;
                Attack = true;

                print("attacking player");
                if (Attack == true)
                {
                    BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
                }
            }
                
        }
        }

    void OnTriggerEnter(Collider col)
    {
        
        if (col.tag == "shootDino")
        {
            print("ghit");
            bulletCounter++;
            
            // Only the first two hits start a charge.
            if (bulletCounter <= 2)
            {
                attacking = true;
            }

            // The seventh hit plays the die animation.
            if (bulletCounter > 6)
            {
                Attack = false;
                BroadcastMessage("die", SendMessageOptions.DontRequireReceiver);
            }
        }
    }


    }
