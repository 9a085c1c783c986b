using UnityEngine;
using System.Collections;

public class excavatormovement: MonoBehaviour
{ 
	public GameObject dumperArrow;				//Set the dumper Arrow to true/ enable here after sand filling
	bool status = false; 					// to start 
	bool isjoystickup=true;					//Changes the sprturen of joystick on touch, to give Animatoin effect
	float yamount = 0f;						//amount of rotatoin achieved
	RaycastHit hit, hit2;					// raycast hit variable
	public Camera hcamera;					//camera used to convert the touch point into a ray
	Ray ray;								// converts teh touch point (input.MousePosition) in ray
	public GameObject excavatorinsand;		// sand attached to bucket while doing digging animation
	public GameObject sandindumper;			// once faced with dumper, sand is moved to dumper 
	public GameObject excavatorbody;		// body to rotate while start and stot
	public GameObject joystick;				// main handler for this excavator
	public Sprite joyForward;				//texture for forward - up state
	public Sprite joyReverse;				//texture for inner bend - down state
	public GameObject sandpar, fillAgainTextMesh;	//sand power up
	Vector3 fillAgainTextMeshPos;			//position to get the sand loader back to its initial state

	public int howManyTimesPick ;			// number of times to pick the bucket for the current level

	int Counter = 0;
	bool dumped = false;					//to check the sand already dumped

	bool isJoyStickPressed= false;			//for one click touches

	/// <summary>
	/// Bucket loads needed, indexed by build scene index: scenes 0 to 2 need 0, scenes 3 to 17 need
	/// 1, and a higher index throws.
	/// </summary>
	int[] pictimeCal = { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	// Use this for initialization
	void Start ()
	{
		if (sandpar) {
			sandpar.SetActive(false);
		}

		howManyTimesPick = pictimeCal [Application.loadedLevel];
		// Saved so each new press puts the text back where it started.
		fillAgainTextMeshPos = fillAgainTextMesh.transform.localPosition;

		yamount = 0f;			//reset
		isjoystickup = true;	//reset
		dumped = false;			//reset
	}
	
	// Update is called once per frame
	void Update ()
	{	//if the Sand is not yet filled, play the body movement animation and the enabled the sand object 
		//when rotaion is completed ~(.7f)
		if (status && yamount <= .7f) {

			excavatorinsand.SetActive(true);	//show the excavated sand
			// Grows 0.005 per frame, so passing 0.69 takes about 139 frames, making the swing
			// frame-rate dependent.
			yamount = yamount + .005f;			//increment the rotation amount

			//if rotation is complete , then hide the excavated sand and show it on dumper , and dynamically load
			//the ammount of sand in the dumper ,entire dynamic sand loader code has been written using the load 
			//value taken once as reference

			if (yamount > .69) 
			{

				// The dumper's sand grows 0.5 in y at most once per swing, and only from the
				// second press on; SwitchVehicle clears dumped again.
				if(Counter > 1 && dumped ==false )
				{
					sandindumper.transform.localScale = new Vector3 (sandindumper.transform.localScale.x, sandindumper.transform.localScale.y + .5f, sandindumper.transform.localScale.z); 
					dumped = true;
				}

				Debug.Log (yamount);
				status = false;
				excavatorinsand.SetActive (false);
				sandindumper.SetActive (true);
			}
			// Rotate adds the current amount every frame, so the total turn is the sum of all
			// steps, not yamount itself.
			excavatorbody.transform.Rotate (0,yamount,0);		//rotaion effect
		}	

		//at the end of animation, set it back to pivot position (its initial) ceter position
		if (!status && yamount >= 0) 
		{
			// Unwinds by the same step until yamount drops below 0, turning back roughly what the
			// swing added.
			yamount = yamount - .005f;
			excavatorbody.transform.Rotate (0, -yamount, 0);		//rotation effect
		}
		
		ray = hcamera.ScreenPointToRay(Input.mousePosition);		//point to touch screen position
		
		if (Physics.Raycast(ray,out hit) && Input.GetMouseButtonDown(0))				//On Mouse (touch) event
		{
			// isJoyStickPressed blocks further presses until SwitchVehicle clears it after the
			// clip length.
			if(hit.collider.gameObject == joystick && isJoyStickPressed == false){	

				fillAgainTextMesh.transform.localPosition = fillAgainTextMeshPos;
				fillAgainTextMesh.SetActive(false);

				Debug.Log ("new "+hit.collider.gameObject.name);
				status = !status;	//switch states
				hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;	//change the texture

				isjoystickup = !isjoystickup;
				isJoyStickPressed = true;
				GetComponent<Animation> ().Play ("Take 001");	//play the body rotation
				Counter++;										//increament the counter
				
				// Waits the length of clip Take 001 before unlocking the joystick and checking the
				// load count.
				StartCoroutine("SwitchVehicle",GetComponent<Animation>()["Take 001"].length);

			}
		}

	}

	IEnumerator SwitchVehicle(float t)
	{
		yield return new WaitForSeconds (t);
		isJoyStickPressed = false;

		joystick.GetComponent<SpriteRenderer> ().sprite = joyForward;		//joystick texure , inward-uppward

		//if the counter for the correct number of sand filling has reached , then switch over to dumper
		if(Counter == howManyTimesPick)
		{

			// Checked with ==, so the hand-over happens only on the press whose count equals
			// howManyTimesPick.
			dumperArrow.SetActive(true);
			joystick.SetActive(false);
			// ChangeTarget goes to the camera and its parents before control moves to the dumper.
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
			GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
			Debug.Log("Car Change");
			// Keeps the dumper's sand from growing on any later swing.
			dumped = true;

		}else{
			fillAgainTextMesh.SetActive(true);
			dumped = false;		
		}
		
	}
	
}
