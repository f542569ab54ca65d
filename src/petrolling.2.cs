/*
 * Walks back and forth between target1 and target2, switching target once within 1 unit. The
 * static fire flag is shared by every instance and switches all of them from the walk clip to the
 * run clip. Speed is a fixed distance per frame, 0.01 or 0.05, and is not scaled by
 * Time.deltaTime.
 */
using UnityEngine;

public class petrolling : MonoBehaviour {

    public GameObject target1;
    public GameObject target2;
    int point;
    public static bool fire;
    public float Speed;
	// Use this for initialization
	void Start () {
        // Each instance's Start resets the shared flag, so one that starts later clears a fire
        // already set.
        fire = false;
        point = 1;
	}
	
	// Update is called once per frame
	void Update () {
        if (fire == false)
        {
            gameObject.GetComponent<Animation>().Play("walk");
            Speed = 0.01f;
        }
        else
        {
            gameObject.GetComponent<Animation>().Play("run");
            Speed = 0.05f;
        }

        if (point == 1)
        {
            transform.LookAt(target1.transform.position);
            if (Vector3.Distance(transform.position, target1.transform.position) > 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, target1.transform.position, Speed);
            }
            else
            {
                point = 2;
            }
        }
        else if (point == 2)
        {
            transform.LookAt(target2.transform.position);
            if (Vector3.Distance(transform.position, target2.transform.position) > 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, target2.transform.position, Speed);
            }
            else
            {
                point = 1;
            }

        }
    }
}
