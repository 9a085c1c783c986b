/*
 * Drives a set of cars, of which only the one at index carReachCount is active. Each frame Update
 * enables that car's control, GUI and damage components and points the joysticks at it. It
 * disables those components on the other cars and shows only the matching destination and icon.
 * SwitchControl flips the shared static isCarFly between driving and flying, plays the "flying"
 * clip forward or backward, and blocks further switches until WingsAnimDelay ends. While the
 * switch runs in flight mode, Update lifts the car. GameSetup reads isCarFly and isShifingControl
 * to pick which controls to show.
 */
using UnityEngine;
using System.Collections;

public class CarGamePlay : MonoBehaviour {

	public GameObject[] car;
	public GameObject[] destination;
	public GameObject[] carIcons;
	public GameObject[] Nitrouses;
	public int carReachCount;

	public static bool isCarFly;
	public static bool isShifingControl;
	public GameObject carControls;
	public GameObject joysticks;
	public GameObject flyBtn;
	public GameObject joyStickLeft;
	public GameObject joyStickRight;

	GameObject currentCar;
	Animation currentCarAnimation;
	public UnityEngine.UI.Slider gearSlider;
	bool canSwitchControl;
	Vector3[] carResetPositions;
	Vector3[] carResetRotation;
	// Use this for initialization
	void Start () {
		// These arrays are indexed like car, and CarReset relies on Start having filled them.
		carResetPositions=new Vector3[car.Length];
		carResetRotation=new Vector3[car.Length];
		for(int i = 0 ; i< car.Length ;i++){
			carResetPositions[i]=car[i].transform.position;
			carResetRotation[i]=car[i].transform.eulerAngles;
		}
		carReachCount=0;
		canSwitchControl=true;
		isShifingControl=false;
		isCarFly=false;

	
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0 ; i< car.Length ;i++){
			// While paused or flying, the current car also falls into the else branch, so its
			// VehicleControl stays off during flight.
			if(i==carReachCount && GameSetup.pauseActive==false && isCarFly ==false){
				currentCar=car[i];

				// SwitchControl needs currentCarAnimation, which is only set here, so at least one
				// unpaused, non-flying frame must come first.
				currentCarAnimation=car[i].transform.FindChild("carFinal").GetComponent<Animation>();
				car[i].GetComponent<VehicleControl>().enabled=true;
				car[i].GetComponent<VehicleGUI>().enabled=true;
				car[i].GetComponent<CarDamage>().enabled=true;
				car[i].GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
				car[i].GetComponent<Rigidbody>().useGravity=true;
				joyStickLeft.GetComponent<EasyJoystick>().XAxisTransform=currentCar.transform;
				joyStickLeft.GetComponent<EasyJoystick>().YAxisTransform=currentCar.transform;
				joyStickRight.GetComponent<EasyJoystick>().YAxisTransform=currentCar.transform;

			}
			else{
				car[i].GetComponent<VehicleControl>().enabled=false;
				car[i].GetComponent<VehicleGUI>().enabled=false;
				car[i].GetComponent<VehicleDamage>().enabled=false;
				car[i].GetComponent<CarDamage>().enabled=false;

			}
		}
		if(isShifingControl && isCarFly){

			// The car rises 0.5 units per second; if the clip lasts 2 s, it climbs 1 unit before
			// WingsAnimDelay stops the lift.
			currentCar.transform.position=new Vector3(currentCar.transform.position.x, currentCar.transform.position.y+ (0.5f *Time.deltaTime),currentCar.transform.position.z);
		}
		for(int i = 0 ; i< destination.Length ;i++){
			// carIcons shares the destination index, so it needs at least destination.Length
			// entries.
			if(i==carReachCount){
				destination[i].SetActive(true);
				carIcons[i].SetActive(true);
			}
			else{
				destination[i].SetActive(false);
				carIcons[i].SetActive(false);
			}
		}
	
	}
	public void SwitchControl(){

		// canSwitchControl stays false until WingsAnimDelay finishes, so taps during the
		// transition are ignored.
		if(canSwitchControl){
			isCarFly=!isCarFly;
			canSwitchControl=false;
			isShifingControl=true;
			flyBtn.SetActive(false);

			if(isCarFly ){
				carControls.SetActive(false);
				joysticks.SetActive(true);
				gearSlider.value=2;
				currentCarAnimation["flying"].speed=1;
				currentCarAnimation.CrossFade("flying");
				// With the body kinematic, the direct position changes in Update lift the car
				// without gravity or collisions fighting them.
				currentCar.gameObject.GetComponent<Rigidbody>().isKinematic=true;
				currentCar.GetComponent<Rigidbody>().useGravity=false;
				StartCoroutine(WingsAnimDelay(currentCarAnimation["flying"].length));
				foreach(GameObject Nitrous in Nitrouses){
					Nitrous.gameObject.GetComponent<ParticleSystem>().enableEmission=true;
				}
			}
			else if(!isCarFly){
				carControls.SetActive(true);
				joysticks.SetActive(false);
				gearSlider.value=2;
				// A speed of -1 with time set to the clip length plays the wings animation
				// backward, from the last frame to the first.
				currentCarAnimation["flying"].speed=-1;
				currentCarAnimation["flying"].time=currentCarAnimation["flying"].length;
				currentCarAnimation.CrossFade("flying");
				StartCoroutine(WingsAnimDelay(currentCarAnimation["flying"].length));
				foreach(GameObject Nitrous in Nitrouses){
					Nitrous.gameObject.GetComponent<ParticleSystem>().enableEmission=false;
				}
			GetComponent<AudioSource>().clip=null;



			}

		}
	}
	/// <summary>
	/// Waits for the clip length, then allows switching again, ends the lift and hands the car back
	/// to physics. In flight, useGravity is still false, so the car does not drop.
	/// </summary>
	IEnumerator WingsAnimDelay(float timeDelay){
		yield return new WaitForSeconds(timeDelay);
		canSwitchControl=true;
		isShifingControl=false;
		currentCar.gameObject.GetComponent<Rigidbody>().isKinematic=false;
	}
	/// <summary>
	/// Resets only the car at carReachCount to the pose Start recorded.
	/// </summary>
	public void CarReset(){
		car[carReachCount].transform.position=carResetPositions[carReachCount];
		car[carReachCount].transform.eulerAngles=carResetRotation[carReachCount];
		gearSlider.value=2;
	}
}
