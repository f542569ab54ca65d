/*
 * A fragment takes a random orientation at spawn, flies along its local forward axis, and explodes
 * on touching anything but another fragment.
 */
using UnityEngine;

public class BombFragment : MonoBehaviour {
	
	public GameObject explosion;
	public float speed=5.0f;

	
	void Start ()
	{
		transform.Rotate(Random.Range(-180,180),Random.Range (-180,180),Random.Range(-180,180));
	}
	
	
	void Update ()
	{
		transform.Translate(0,0,speed*Time.deltaTime);	
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Hits on other fragments are ignored, and only the first contact point is used as the
		// blast position.
		if(col.collider.gameObject.GetComponent<BombFragment>()==null)
			Explode (col.contacts[0].point);
	}
	
	void Explode(Vector3 position)
	{
		if(explosion!=null)
			Instantiate(explosion,position,Quaternion.identity);
		Destroy(gameObject);
	}
}
