/*
 * Works as a parking trigger. While a collider tagged "car" stays inside, it shows a prompt. Once
 * VehicleControl.isParked is set, it turns off the car's driving and damage components, makes its
 * rigidbody kinematic and snaps it onto the "Parkingref" child. One second later IncrementDelay
 * sets the static isCarparked, turns on CivilianHelper and deactivates every GamePlayObjects
 * entry. GameSetup reads isCarparked to stop turning the gameplay buttons back on.
 */
using UnityEngine;
using System.Collections;

public class CarDetection : MonoBehaviour {

	public CarGamePlay carPlayScript;
	int reachCount;
	private AudioSource audioSource;
	public AudioClip carParkedAudio;
	public GameObject popUp;

	public GameObject CivilianHelper;

	public bool canPark;
	public bool displayParkText;
	public TextMesh parkingText;

	public int maxParkingPoints;
	public static bool isCarparked;
	public GameObject[] GamePlayObjects;
	// Use this for initialization
	void Start () {
		if(GetComponent<AudioSource>()){
			audioSource=GetComponent<AudioSource>();
		}
		canPark=false;
		isCarparked=false;
		displayParkText=true;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerStay(Collider colInfo){
		if(colInfo.gameObject.tag=="car"){
			canPark=true;
			// displayParkText is cleared when the snap starts, so the prompt stays hidden for the
			// one second before isCarparked becomes true.
			if(isCarparked==false && displayParkText == true){
				parkingText.text="Park your car here !";
			}
			if (VehicleControl.isParked) {
				// The static flag is cleared at once, so later OnTriggerStay calls during the same
				// stay do not snap the car again or start more coroutines.
				VehicleControl.isParked = false;
				displayParkText = false;
				colInfo.gameObject.GetComponent<VehicleControl>().enabled = false;
				colInfo.gameObject.GetComponent<VehicleGUI>().enabled = false;
				colInfo.gameObject.GetComponent<VehicleDamage>().enabled = false;
				colInfo.gameObject.GetComponent<CarDamage>().enabled = false;
				// Kinematic keeps physics from pushing the car off the spot it is teleported to
				// next.
				colInfo.gameObject.GetComponent<Rigidbody>().isKinematic = true;

				colInfo.gameObject.transform.position = gameObject.transform.FindChild("Parkingref").transform.position;
				colInfo.gameObject.transform.eulerAngles = gameObject.transform.FindChild("Parkingref").transform.eulerAngles;
				parkingText.text = string.Empty;
				StartCoroutine(IncrementDelay(1));

			}
		}
	}
	void OnTriggerExit(Collider colInfo){
		if(colInfo.gameObject.tag=="car"){
			canPark=false;
		}
	
		// This runs for any collider that leaves, not only the car.
		parkingText.text=string.Empty;
	}
	IEnumerator IncrementDelay(float time){
		yield return new WaitForSeconds(time);

		isCarparked=true;
		CivilianHelper.SetActive(true);
		foreach(GameObject playObject in GamePlayObjects){
			playObject.SetActive(false);
		}
	}
}
