/*
 * Checks the excavator level. VehicleController on the main camera shows the chosen excavator and
 * hands control to the dumper. excavatormovement digs a load on each joystick tap outside its clip
 * and hands over once enough loads are in, and VehicleReset shows smoke and puts vehicles back
 * after a hurdle hit.
 */
using UnityEngine;
using Xunit;

public class ExcavatorTests {

	const float frame = 1 / 30f;

	/// <summary>
	/// Counts the ChangeTarget messages the camera receives; the hand-over sends one.
	/// </summary>
	class Follow : MonoBehaviour {
		public int targets;

		void ChangeTarget () {
			targets++;
		}
	}

	/// <summary>
	/// The scene number sets how many loads are needed: in the tests below, scene 3 gives 1 and
	/// scene 0 gives 0.
	/// </summary>
	static excavatormovement Level (int scene) {
		Engine.Reset ();
		Application.loadedLevel = scene;
		GameObject camera = Scenes.MainCamera ();
		// The listener is added disabled, so finding it on after the first frame shows the
		// controller turned it on.
		camera.AddComponent<AudioListener> ().enabled = false;
		camera.AddComponent<Follow> ();
		VehicleController vehicles = camera.AddComponent<VehicleController> ();
		vehicles.exc = new[] { Scenes.Make ("Excavator", null, new Vector3 ()), Scenes.Make ("Excavator2", null, new Vector3 ()) };
		vehicles.excavator1 = vehicles.exc[0];
		// The digging clip lasts 5 seconds; the tap tests run just past it.
		vehicles.excavator1.AddComponent<Animation> ()["Take 001"].length = 5;
		excavatormovement digging = vehicles.excavator1.AddComponent<excavatormovement> ();
		digging.hcamera = camera.GetComponent<Camera> ();
		Scenes.Wire (digging);
		digging.joystick.transform.position = new Vector3 (0, 0, 5);
		digging.joystick.AddComponent<BoxCollider> ();
		digging.joystick.AddComponent<SpriteRenderer> ();
		digging.joyForward = new Sprite ();
		digging.joyReverse = new Sprite ();
		vehicles.dumper = Scenes.Make ("Dumper", null, new Vector3 ());
		vehicles.dumper.AddComponent<Rigidbody> ();
		vehicles.dumper.AddComponent<CarController> ().enabled = false;
		vehicles.dumper.AddComponent<Rotation> ().enabled = false;
		// Everything is activated together, and one frame runs so all start code has finished
		// before the test begins.
		foreach (GameObject made in new[] { camera, vehicles.exc[0], vehicles.exc[1], vehicles.dumper, digging.joystick }) {
			made.SetActive (true);
		}
		Engine.Frame (frame);
		return digging;
	}

	/// <summary>
	/// Taps the joystick's screen point, then runs frames covering the given time.
	/// </summary>
	static void Tap (excavatormovement digging, float seconds) {
		Engine.Tap (Scenes.ScreenPoint (digging.joystick));
		for (int i = 0; i < seconds / frame; i++) {
			Engine.Frame (frame);
		}
	}

	[Fact]
	public void TheCameraHoldsTheChosenExcavatorAndHandsControlToTheDumper () {
		Level (3);
		VehicleController vehicles = GameObject.Find ("MainCamera").GetComponent<VehicleController> ();
		Assert.True (vehicles.dumper.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (vehicles.exc[0].activeSelf && vehicles.GetComponent<AudioListener> ().enabled);
		Assert.False (vehicles.exc[1].activeSelf);

		// ChangeCar frees the dumper's body, enables its scripts and calls CarController.Default.
		vehicles.ChangeCar ();
		Assert.False (vehicles.dumper.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (vehicles.dumper.GetComponent<CarController> ().enabled && vehicles.dumper.GetComponent<Rotation> ().enabled);
		Assert.Contains ("CarController Default", Debug.logged);

		// Both lines are logged: CarController gets the message even though its method is private,
		// and one send finds no receiver.
		vehicles.ApplyBreaks (true);
		Assert.Contains ("CarController ApplyBreaks", Debug.logged);
		Assert.Contains ("SendMessage ApplyBreaks has no receiver!", Debug.logged);
	}

	[Fact]
	public void ATapDigsALoadAndTheNeededLoadsHandOverToTheDumper () {
		excavatormovement digging = Level (3);
		Assert.Equal (1, digging.howManyTimesPick);
		// After the first tap and one second: the joystick shows the reverse sprite, the clip is
		// playing, the sand is in the bucket and the body has turned.
		Tap (digging, 1);
		Assert.Same (digging.joyReverse, digging.joystick.GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal ("Take 001", digging.GetComponent<Animation> ().lastPlayed);
		Assert.True (digging.excavatorinsand.activeSelf);
		Assert.NotEqual (0, digging.excavatorbody.transform.eulerAngles.y);

		// The second tap lands inside the 5-second clip. The 4.1 more seconds reach past the
		// clip's end, when the one needed load goes into the dumper and control passes on.
		Tap (digging, 4.1f);
		Assert.False (digging.excavatorinsand.activeSelf);
		Assert.True (digging.sandindumper.activeSelf && digging.dumperArrow.activeSelf);
		Assert.Same (digging.joyForward, digging.joystick.GetComponent<SpriteRenderer> ().sprite);
		Assert.False (digging.joystick.activeSelf || digging.fillAgainTextMesh.activeSelf);
		Assert.Equal (1, GameObject.Find ("MainCamera").GetComponent<Follow> ().targets);
		Assert.False (GameObject.Find ("Dumper").GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void TapsDuringTheClipAreIgnoredAndOnlyTheNeededCountHandsOver () {
		excavatormovement digging = Level (0);
		Assert.Equal (0, digging.howManyTimesPick);
		// Two loads are needed and the in-clip second tap adds nothing. After the first load the
		// refill prompt shows and the dumper's sand is at scale 1; the next tap's load makes it
		// 1.5 and shows the arrow.
		digging.howManyTimesPick = 2;
		Tap (digging, 1);
		Tap (digging, 4.1f);
		Assert.True (digging.fillAgainTextMesh.activeSelf);
		Assert.False (digging.dumperArrow.activeSelf);
		Assert.Equal (1, digging.sandindumper.transform.localScale.y);

		Tap (digging, 5.1f);
		Assert.Equal (1.5f, digging.sandindumper.transform.localScale.y);
		Assert.True (digging.dumperArrow.activeSelf);
	}

	/// <summary>
	/// One frame runs while the vehicle is at (1, 0, 2) and the trailer at the origin, the places
	/// they later return to, before both are moved to (9, 0, 9).
	/// </summary>
	static VehicleReset Vehicle (bool vehicleReset) {
		Engine.Reset ();
		GameObject vehicle = new GameObject ("Vehicle");
		vehicle.transform.position = new Vector3 (1, 0, 2);
		Scenes.Make ("Smoke", vehicle.transform, new Vector3 ());
		VehicleReset reset = vehicle.AddComponent<VehicleReset> ();
		reset.vehicleReset = vehicleReset;
		reset.ResetGameObjects = new[] { vehicle, new GameObject ("Trailer") };
		foreach (GameObject listed in reset.ResetGameObjects) {
			listed.AddComponent<Rigidbody> ();
		}
		Engine.Frame (frame);
		vehicle.transform.position = reset.ResetGameObjects[1].transform.position = new Vector3 (9, 0, 9);
		return reset;
	}

	static void Collide (VehicleReset reset, string tag) {
		GameObject other = new GameObject ("Other") { tag = tag };
		reset.gameObject.SendMessage ("OnCollisionEnter", new Collision (other));
	}

	[Fact]
	public void HittingAHurdleShowsSmokeThenPutsTheVehiclesBack () {
		VehicleReset reset = Vehicle (true);
		Collide (reset, "Hurdle");
		Assert.True (reset.ResetGameObjects[1].GetComponent<Rigidbody> ().isKinematic && reset.transform.FindChild ("Smoke").gameObject.activeSelf);
		// 91 frames, just over three seconds, turn the smoke off and bring both objects back to
		// where they began.
		for (int i = 0; i < 91; i++) {
			Engine.Frame (frame);
		}
		Assert.False (reset.transform.FindChild ("Smoke").gameObject.activeSelf || reset.ResetGameObjects[1].GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal ("(0.0, 0.0, 0.0)", reset.ResetGameObjects[1].transform.position.ToString ());
		Assert.Equal ("(1.0, 0.0, 2.0)", reset.transform.position.ToString ());
	}

	[Fact]
	public void OtherCollisionsOrResetOffDoNothing () {
		// A collision not tagged Hurdle, or a Hurdle hit with vehicleReset off, leaves the vehicle
		// free and the smoke off.
		foreach (VehicleReset reset in new[] { Vehicle (true), Vehicle (false) }) {
			Collide (reset, reset.vehicleReset ? "Untagged" : "Hurdle");
			Assert.False (reset.GetComponent<Rigidbody> ().isKinematic || reset.transform.FindChild ("Smoke").gameObject.activeSelf);
		}
	}
}
