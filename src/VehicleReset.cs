using UnityEngine;

public class VehicleReset : MonoBehaviour {

	private Vector3[] initialPosition; // the listed objects' initial positions
	private Vector3[] initialRotation; // the listed objects' initial rotations
	
	public bool vehicleReset = false; // toggle for enabling or disabling on screen reset button
	public GameObject [] ResetGameObjects; // GameObject

	void Start ()
	{
		// The start pose is captured only if vehicleReset is set at Start.
		if(vehicleReset)
		{
			initialPosition = System.Array.ConvertAll(ResetGameObjects, o => o.transform.position);
			initialRotation = System.Array.ConvertAll(ResetGameObjects, o => o.transform.eulerAngles);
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
		// move each listed object to its initial position
		for(int i = 0; i < ResetGameObjects.Length; i++)
		{
			GameObject ReGameObject = ResetGameObjects[i];
			ReGameObject.transform.position = initialPosition[i];
			ReGameObject.transform.eulerAngles = initialRotation[i];
			ReGameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
	}

	
}
