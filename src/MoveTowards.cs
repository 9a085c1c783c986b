using UnityEngine;

public class MoveTowards : MonoBehaviour {

	public float moveSpeed = 5.0f;	// Speed of the Moving object
	public float damping = 6.0f;	// Time to rotate in the direction of path/ Points
	public float gravity = 6.0f;	// To Apply Gravity to the objects


	Transform target;
	public Transform[] targertArray;
	int pointCount ;
	float distance;

	public bool isMove;
	public GameObject lugagge;	//Enable or Disable these luggages on reaching ar last points
	Animation characterAnimation;	//animation of the moving thing to be played
	
	public GameObject MainCamera;	// Assign the Camera which is following the car for Level introduction
	public GameObject Dialogues;	//Assign the object which consists of conversation between driver and helper

	void Start () {
		isMove = true;
		pointCount = 0;					// The value that stores which target point is being targeted
		characterAnimation = GetComponent<Animation> ();
		// A clip named BoxWalk must exist on the Animation; it plays at 1.5 times speed.
		characterAnimation ["BoxWalk"].speed = 1.5f;

		// Movement below is scaled by deltaTime, so a time scale of 0 left from another scene
		// would freeze it.
		Time.timeScale = 1;
	
	}
	
	void Update () {

		// pointCount is wrapped to 0 below whenever it reaches the array length, so this index
		// stays in range if the array is not empty.
		target = targertArray [pointCount];  //assigning the target point to the Current point

		distance = Vector3.Distance (transform.position, target.position);   // distance between object and car to check reach

		// 1 unit is the arrival radius; at moveSpeed 5 that is about 0.2 seconds of travel.
		if (distance < 1.0f)			//if distance is less than 1f , then get the next point
		{
			pointCount ++;
		}

		if (pointCount == targertArray.Length) {	//Check if reached at last point of path
			// Matched by exact GameObject name.
			if(gameObject.name== "CivilianHelper")		//If it is civilian then don't do any thing just finish the level
			{
				// The civilian restarts the path and sets isLevelFinish on the object named
				// MainCamera each time it completes it.
				pointCount = 0;

				//finish the Level on reach at end
				GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
			}
			else{	//if is it not a civilian then play idle animation and enable the dailogue box for level 
					//intro
				pointCount = 0;
				
				characterAnimation.CrossFade ("idleStand");
				MainCamera.GetComponent<SmoothFollow>().enabled = true;
				MainCamera.GetComponent<GameSetup>().enabled = true;

				Dialogues.SetActive(true);				//Enable Dialogue Box & Diable Luggage
				lugagge.SetActive(false);	//DIsable the luggage which it is holding
				isMove = false;				//Stop Moving the Objects
			}
		}
		if (isMove) {
			Quaternion rotation = Quaternion.LookRotation (
			target.position - transform.position);
			// Each frame closes deltaTime*damping of the remaining angle, e.g. 0.016*6 ≈ 0.1 at 60
			// fps.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);

			Vector3 moveDirection = transform.forward;
			moveDirection *= moveSpeed;

			moveDirection.y -= gravity * Time.deltaTime;

			transform.position = Vector3.MoveTowards (transform.position, target.position, moveSpeed * Time.deltaTime);
			Vector3 lookPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			
			transform.LookAt (lookPos);
		}
	}
}
