using UnityEngine;

/// <summary>
/// Spins the object on each enabled axis at speed degrees per second.
/// </summary>
public class ObjectRotation : MonoBehaviour {
	public float speed;

	public bool x;
	public bool y;
	public bool z;
	// Use this for initialization
	void Start () {
	
		// Objects named "Bullet" always spin at 500, overriding the inspector value.
		if(gameObject.name=="Bullet"){
			speed=500;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(x==true){
			transform.Rotate (speed * Time.deltaTime, 0, 0);
		}

		if(y==true){
			transform.Rotate (0, speed * Time.deltaTime, 0);
		}
		if(z==true){
			transform.Rotate (0, 0, speed  * Time.deltaTime);
		}

	}
}
