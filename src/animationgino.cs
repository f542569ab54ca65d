/*
 * Plays named clips on the Animation component in answer to the messages that enemy scripts
 * broadcast. Demage also tracks a health of 100 and handles the kill once it runs out.
 */
using UnityEngine;

public class animationgino : MonoBehaviour {

    public Animation animCntrlr;
    public float attackDemage;
    float health = 100;
	// Use this for initialization
	void Awake () {

        animCntrlr = transform.GetComponent<Animation>();
	}
    void Start () {
	    animCntrlr = GetComponent<Animation> ();
	}
	
	void Death () {

        animCntrlr.Play("die");
        // Untagging and disabling the collider end further Enemy contact. The body stays for 7
        // seconds before it is destroyed.
        transform.tag = "Untagged";
        transform.GetComponent<BoxCollider>().enabled = false;
        Destroy(GetComponent<Petrolling>());
        Destroy(transform.gameObject, 7);
	}


    void Demage()
    {

        // Each call takes off attackDemage; with 25, for example, the fourth call brings health to
        // 0 and runs the death steps.
        health = health - attackDemage;
        print("Demage");
        if (health <= 0)
        {
            print("Death");
            PlayerHealth.instance.Blood();
            Death();
            PlayerHealth.instance.Count();

        }
    }

    void Idle()
    {
        animCntrlr.Play("idle");
    }

    void Walk()
    {
        animCntrlr.Play("walk");
    }

    void Run()
    {
        animCntrlr.Play("run");
    }

    void Fire()
    {
        animCntrlr.Play("eat");
    }

    void die()
    {
        animCntrlr.Play("die");
    }
}
