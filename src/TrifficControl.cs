/*
 * An enemy loops through all its waypoints. If one of its first two shootDino trigger hits lands,
 * it charges Player until within 10 units, broadcasts Fire once and goes back to patrolling.
 * Animation goes out by BroadcastMessage as Walk, Run, Fire and die. The seventh hit plays die and
 * disables the component.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Events;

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
        // waypoints is indexed every frame, even while charging, so the array must not be empty.
        float waypointDistance = Vector3.Distance(transform.position, waypoints[CurrentIndex].transform.position);
        if (!attacking)
        {
            if (waypointDistance > 1f)
            {
                BroadcastMessage("Walk", SendMessageOptions.DontRequireReceiver);
                Quaternion to = Quaternion.LookRotation(waypoints[CurrentIndex].transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, to, Time.deltaTime * 50f);
                transform.position = Vector3.MoveTowards(transform.position, waypoints[CurrentIndex].transform.position, Time.deltaTime * MoveSpeed);
            }
            if (waypointDistance <= 1f)
            {
                // The index wraps at the array length, so every waypoint is visited in turn.
                if (CurrentIndex < waypoints.Length - 1)
                {
                    CurrentIndex++;
                }
                else
                {
                    CurrentIndex = 0;
                }
            }
        }
        float playerDistance = Vector3.Distance(transform.position, Player.transform.position);

        if (attacking == true)
        {
            BroadcastMessage("Run", SendMessageOptions.DontRequireReceiver);

            if (playerDistance > 10)
            {
                Quaternion lookRotation = Quaternion.LookRotation(Player.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 50f);

                transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, Time.deltaTime * MoveSpeed);
            }

            // Reaching 10 units ends the charge at once: Fire is broadcast on this frame, and
            // patrolling resumes on the next.
            if (playerDistance <= 10)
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
            
            // Only the first two hits start a charge. A hit after a charge has ended, such as the
            // third, does not send the enemy back.
            if (bulletCounter <= 2)
            {
                attacking = true;
            }

            // The seventh hit plays the die animation and stops the walking and charging.
            if (bulletCounter > 6)
            {
                Attack = false;
                BroadcastMessage("die", SendMessageOptions.DontRequireReceiver);
                // Trigger messages still reach a disabled MonoBehaviour, so later hits keep
                // raising bulletCounter and broadcasting die.
                enabled = false;
            }
        }
    }


    }
