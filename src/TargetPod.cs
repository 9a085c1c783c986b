using UnityEngine;

public class TargetPod : MonoBehaviour {

	public GameObject arrowTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-aims every frame, so the pod follows arrowTarget as either object moves.
		transform.LookAt (arrowTarget.transform);
	}
}
