using UnityEngine;

public class VehicleReset : MonoBehaviour {

	private Vector3 initialPosition; // the vehicle initial position
	private Vector3 initialRotation; // the vehicle initial rotation
	
	public bool vehicleReset = false; // toggle for enabling or disabling on screen reset button
	public GameObject [] ResetGameObjects; // GameObject

	void Start ()
	{
		// The start pose is captured only if vehicleReset is set at Start.
		if(vehicleReset)
		{
			initialPosition = transform.position;
			initialRotation = transform.eulerAngles;
		}
	}
	
	void Update ()
	{
		
	}
	
	void OnCollisionEnter(Collision col)
	{

		Debug.Log ("Collided");
		if (vehicleReset) 
		{
			if(col.gameObject.tag=="Hurdle")
			{
				foreach(GameObject ReGameObject in ResetGameObjects)
				{
					// All listed bodies are frozen while the smoke shows; Reset runs 3 seconds
					// later.
					ReGameObject.GetComponent<Rigidbody>().isKinematic=true;
				}
				// Needs a direct child named Smoke.
				transform.FindChild("Smoke").gameObject.SetActive(true);
				Invoke("Reset",3);
			}
		}
	}
	
	void Reset()
	{
		transform.FindChild("Smoke").gameObject.SetActive(false);
		// move the vehicle to the initial position
		foreach(GameObject ReGameObject in ResetGameObjects)
		{
			// Every listed object is moved to this vehicle's start pose, not its own.
			ReGameObject.transform.position = initialPosition;
			ReGameObject.transform.eulerAngles = initialRotation;
			ReGameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
	}

	
}
