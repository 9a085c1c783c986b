/*
 * Checks the car part of a level, started through LevelFlowTests.Playing. Only the chosen car is
 * live, and SwitchControl lifts and lands it with its wing clip. The parking zone takes a car that
 * stops in it and sends the helper, walkers hand over to the level or finish it, and
 * ObjectRepositioning moves an object to the level's reference object.
 */
using UnityEngine;
using Xunit;

public class CarPlayTests {

	const float frame = 1 / 30f;

	/// <summary>
	/// Rounding turns seconds into a whole frame count, so 1.1 s becomes 33 frames.
	/// </summary>
	static void Run (float seconds) {
		for (int i = 0; i < Mathf.Round (seconds / frame); i++) {
			Engine.Frame (frame);
		}
	}

	[Fact]
	public void OnlyTheActiveCarDrivesAndItFliesAndLandsOnTheClip () {
		// Level 1 drives car[0]; car[1] stays in the scene with its driving scripts off and its
		// destination and icon hidden.
		CarGamePlay play = LevelFlowTests.Playing (1).carPlayScript;
		GameObject car = play.car[0];
		Assert.True (car.GetComponent<VehicleControl> ().enabled && car.GetComponent<VehicleGUI> ().enabled && car.GetComponent<CarDamage> ().enabled);
		Assert.Equal (RigidbodyConstraints.None, car.GetComponent<Rigidbody> ().constraints);
		Assert.Same (car.transform, play.joyStickLeft.GetComponent<EasyJoystick> ().XAxisTransform);
		Assert.False (play.car[1].GetComponent<VehicleControl> ().enabled || play.car[1].GetComponent<CarDamage> ().enabled);
		Assert.True (play.destination[0].activeSelf && play.carIcons[0].activeSelf);
		Assert.False (play.destination[1].activeSelf || play.carIcons[1].activeSelf);

		Animation wings = car.transform.FindChild ("carFinal").GetComponent<Animation> ();
		// Flying makes the car kinematic without gravity and swaps the car controls for the
		// joysticks. It also turns the nitrous on, plays the wing clip forward and sets the gear
		// slider to 2; after one second the car has risen 0.5.
		play.SwitchControl ();
		Assert.True (CarGamePlay.isCarFly && play.joysticks.activeSelf && play.Nitrouses[0].GetComponent<ParticleSystem> ().enableEmission);
		Assert.False (play.carControls.activeSelf || car.GetComponent<Rigidbody> ().useGravity);
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal ("flying", wings.lastPlayed);
		Assert.Equal (1, wings["flying"].speed);
		Assert.Equal (2, play.gearSlider.value);
		Run (1);
		Assert.Equal (0.5f, car.transform.position.y, 1);
		// A switch while the car is still rising leaves it flying.
		play.SwitchControl ();
		Assert.True (CarGamePlay.isCarFly);

		// After about two seconds the climb ends and the height holds.
		Run (1.1f);
		float height = car.transform.position.y;
		Run (0.5f);
		Assert.Equal (height, car.transform.position.y);
		// Landing plays the wing clip backwards from its end, at time 2 with speed -1, and gives
		// the car controls back.
		play.SwitchControl ();
		Assert.False (CarGamePlay.isCarFly || play.Nitrouses[0].GetComponent<ParticleSystem> ().enableEmission);
		Assert.True (play.carControls.activeSelf);
		Assert.Equal (-1, wings["flying"].speed);
		Assert.Equal (2, wings["flying"].time);

		// CarReset drops the car to ground height and puts the gear slider back to 2, whatever it
		// was.
		play.gearSlider.value = 4;
		play.CarReset ();
		Assert.Equal (0, car.transform.position.y);
		Assert.Equal (2, play.gearSlider.value);
	}

	/// <summary>
	/// Sends the zone the trigger message a physics step would send, carrying the car's collider.
	/// </summary>
	static CarDetection Stay (GameObject car) {
		CarDetection zone = GameObject.Find ("ParkingZone").GetComponent<CarDetection> ();
		zone.gameObject.SendMessage ("OnTriggerStay", car.GetComponent<Collider> ());
		return zone;
	}

	/// <summary>
	/// One moving frame and then one still frame make VehicleControl see the car come to rest and
	/// set isParked.
	/// </summary>
	static void Stop (GameObject car) {
		car.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 5);
		Engine.Frame (frame);
		car.GetComponent<Rigidbody> ().velocity = new Vector3 ();
		Engine.Frame (frame);
	}

	[Fact]
	public void ACarStoppedInTheZoneIsParkedAndTheHelperComes () {
		GameSetup setup = LevelFlowTests.Playing (1);
		GameObject car = setup.carPlayScript.car[0];
		car.transform.position = new Vector3 (0, 0, 19);
		CarDetection zone = Stay (car);
		Assert.Equal ("Park your car here !", zone.parkingText.text);

		// A stop inside the zone snaps the car to the bay at (0.5, 0, 21) facing 90 degrees,
		// freezes it and turns off its controls. isCarparked only becomes true a little over a
		// second later, along with the helper.
		Stop (car);
		Stay (car);
		Assert.Equal (new Vector3 (0.5f, 0, 21).ToString (), car.transform.position.ToString ());
		Assert.Equal (90, car.transform.eulerAngles.y, 3);
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (car.GetComponent<VehicleControl> ().enabled || car.GetComponent<VehicleGUI> ().enabled);
		Assert.Equal (string.Empty, zone.parkingText.text);
		Assert.False (CarDetection.isCarparked);

		Run (1.1f);
		Assert.True (CarDetection.isCarparked && zone.CivilianHelper.activeSelf);
		Assert.False (setup.carPlayScript.gameObject.activeSelf);
	}

	[Fact]
	public void ParkingHappensOncePerStopAndLeavingClearsTheText () {
		// After one park the car is moved away; later stays without a new stop leave it where it
		// is, so z stays 0.
		GameObject car = LevelFlowTests.Playing (1).carPlayScript.car[0];
		Stop (car);
		Stay (car);
		car.transform.position = new Vector3 ();
		Stay (car);
		Engine.Frame (frame);
		Stay (car);
		Assert.Equal (0, car.transform.position.z);

		CarDetection zone = Stay (car);
		zone.parkingText.text = "Park your car here !";
		// Leaving the zone clears canPark and the prompt even while the prompt is showing.
		zone.gameObject.SendMessage ("OnTriggerExit", car.GetComponent<Collider> ());
		Assert.False (zone.canPark);
		Assert.Equal (string.Empty, zone.parkingText.text);
	}

	/// <summary>
	/// The walker is built inactive and switched on only once its path (A then B), camera,
	/// dialogues and luggage are set.
	/// </summary>
	static MoveTowards Walker (string name, GameSetup setup) {
		GameObject walker = new GameObject (name);
		walker.SetActive (false);
		walker.AddComponent<Animation> ();
		MoveTowards move = walker.AddComponent<MoveTowards> ();
		move.targertArray = new[] { new GameObject ("A").transform, new GameObject ("B").transform };
		move.targertArray[0].position = new Vector3 (0, 0, 10);
		move.targertArray[1].position = new Vector3 (10, 0, 10);
		move.MainCamera = setup.gameObject;
		move.Dialogues = new GameObject ("Dialogues");
		move.Dialogues.SetActive (false);
		move.lugagge = new GameObject ("Luggage");
		walker.SetActive (true);
		return move;
	}

	[Fact]
	public void TheIntroWalkerFollowsItsPathThenHandsOverToTheLevel () {
		GameSetup setup = LevelFlowTests.Playing (1);
		// Level control and camera follow are turned off so the walker's hand-over can be seen
		// turning them back on.
		setup.enabled = false;
		setup.GetComponent<SmoothFollow> ().enabled = false;
		MoveTowards walker = Walker ("Walker", setup);
		Run (1);
		Assert.Equal (1.5f, walker.GetComponent<Animation> ()["BoxWalk"].speed);
		Assert.Equal (5, walker.transform.position.z, 1);

		Run (3);
		Assert.False (walker.isMove);
		Assert.Equal ("idleStand", walker.GetComponent<Animation> ().lastPlayed);
		Assert.True (setup.enabled && setup.GetComponent<SmoothFollow> ().enabled && walker.Dialogues.activeSelf);
		Assert.False (walker.lugagge.activeSelf);
		Assert.Equal (9, walker.transform.position.x, 0);
	}

	[Fact]
	public void TheCivilianAtTheEndOfItsPathFinishesTheLevel () {
		GameSetup setup = LevelFlowTests.Playing (1);
		// The name CivilianHelper gives a different end: the walker keeps its move flag and the
		// level finishes with the success dialogue.
		MoveTowards civilian = Walker ("CivilianHelper", setup);
		Run (4);
		Assert.True (civilian.isMove && setup.isLevelFinish && setup.successDialogue.activeSelf);
	}

	[Fact]
	public void EachLevelPlacesAndShowsItsOwnReferenceObject () {
		Engine.Reset ();
		// Level 2 uses referenceObjects[1]: the object takes its position and rotation, and only
		// that reference object is shown. Level 3 has no third reference, so the earlier one is
		// hidden and the position is left as it was.
		LevelSelection.levelSeleted = 2;
		GameObject placed = new GameObject ("Placed");
		placed.transform.position = new Vector3 (7, 0, 0);
		ObjectRepositioning positioning = placed.AddComponent<ObjectRepositioning> ();
		positioning.ObjectReposition = positioning.ObjectActivation = true;
		positioning.referenceObjects = new[] { new GameObject ("1").transform, new GameObject ("2").transform };
		positioning.referenceObjects[1].position = new Vector3 (1, 2, 3);
		positioning.referenceObjects[1].eulerAngles = new Vector3 (0, 45, 0);
		Engine.Frame (frame);
		Assert.Equal ("(1.0, 2.0, 3.0)", placed.transform.position.ToString ());
		Assert.Equal (45, placed.transform.eulerAngles.y, 3);
		Assert.False (positioning.referenceObjects[0].gameObject.activeSelf);
		Assert.True (positioning.referenceObjects[1].gameObject.activeSelf);

		LevelSelection.levelSeleted = 3;
		ObjectRepositioning again = placed.AddComponent<ObjectRepositioning> ();
		again.referenceObjects = positioning.referenceObjects;
		again.ObjectActivation = again.ObjectReposition = true;
		Engine.Frame (frame);
		Assert.False (positioning.referenceObjects[1].gameObject.activeSelf);
		Assert.Equal ("(1.0, 2.0, 3.0)", placed.transform.position.ToString ());
	}
}
