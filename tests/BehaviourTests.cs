/*
 * Checks three small scripts frame by frame: ObjectRotation spins, LookAtTarget and TargetPod turn
 * toward a target, and Utils scales a layout to the screen and reads the back key.
 */
using UnityEngine;
using Xunit;

public class BehaviourTests {

	const float frame = 1 / 30f;

	static void Run (int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame (frame);
		}
	}

	/// <summary>
	/// One second at 90 per second turns the wheel 90 degrees about its own tilted y axis, so
	/// forward.x is 1, where a world-y turn would give cos 30°. The bullet turns 500 degrees, which
	/// reads as 140.
	/// </summary>
	[Fact]
	public void ObjectsSpinOnTheirEnabledAxesAndBulletsAt500 () {
		Engine.Reset ();
		ObjectRotation tilted = new GameObject ("Wheel").AddComponent<ObjectRotation> ();
		tilted.transform.eulerAngles = new Vector3 (30, 0, 0);
		tilted.y = true;
		tilted.speed = 90;
		ObjectRotation bullet = new GameObject ("Bullet").AddComponent<ObjectRotation> ();
		bullet.z = true;
		Run (30);
		Assert.Equal (1, tilted.transform.forward.x, 3);
		Assert.Equal (140, bullet.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void LookersTurnTowardTheirTargetAsEitherMoves () {
		Engine.Reset ();
		GameObject target = new GameObject ("Target");
		LookAtTarget looker = new GameObject ("Looker").AddComponent<LookAtTarget> ();
		looker.target = target.transform;
		TargetPod pod = new GameObject ("Pod").AddComponent<TargetPod> ();
		pod.arrowTarget = target;
		target.transform.position = new Vector3 (10, 0, 0);
		Run (1);
		Assert.Equal (1, looker.transform.forward.x, 3);
		Assert.Equal (1, pod.transform.forward.x, 3);

		// The pod now sits at z -20 with the target at -10, so it faces +z while the looker at the
		// origin faces -z.
		target.transform.position = new Vector3 (0, 0, -10);
		pod.transform.position = new Vector3 (0, 0, -20);
		Run (1);
		Assert.Equal (-1, looker.transform.forward.z, 3);
		Assert.Equal (1, pod.transform.forward.z, 3);
	}

	[Fact]
	public void UtilsScaleTheLayoutToTheScreenAndSeeTheBackKey () {
		Engine.Reset ();
		Screen.width = 1280;
		Screen.height = 720;
		// The results match a layout sized for 800 by 480: 400 × 1280/800 = 640 and 240 × 720/480
		// = 360.
		Assert.Equal (new[] { 640f, 360f, 640f, 360f }, new[] { Utils.getX (400), Utils.getY (240), Utils.percX (400), Utils.percY (240) });
		Screen.width = 800;
		Screen.height = 480;

		// The press is seen only during the frame it happens in.
		Engine.Press (KeyCode.Escape);
		Assert.True (new Utils ().isBackKeyPressed ());
		Engine.Frame (frame);
		Assert.False (new Utils ().isBackKeyPressed ());
	}
}
