/*
 * Holds the kill counter and death count that GamManager reads every frame. While an Enemy-tagged
 * collider whose Petrolling has attack set stays in this trigger, Fail drains the HealthBar
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealth : MonoBehaviour {
    public static PlayerHealth instance;
    public int counter;
    public int die;
    private Transform target;
  public  bool blood;
    public Slider HealthBar;

    void Start()
    {
        instance = this;
        blood = false;
 
    }

    void Update()
    {
        
    }
    public void Count()
    {
        counter++;
    }

    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "Enemy" && collision.gameObject.GetComponent<Petrolling>().attack == true)
        {
            target = collision.transform;
           Fail();
        }
    }

    public void Fail()
    {
        // Drains 20 points per second of contact. Once the value is at or below 0, die rises by
        // one on every further call, for example on each frame the contact lasts.
        HealthBar.value = HealthBar.value - 20 * Time.deltaTime;
        if (HealthBar.value <=0)
        {
            die++;
            print("tester" + die);
        }
    }

    public void Blood()
    {
        Debug.Log("time fore break" + 1);
        print("blod rede");
        blood = false;
    }


    public void effect()
    {
        Debug.Log("time fore break" + 1);
      blood = true;
        GamManager.instance.BloodFalse();

    }

   


}
