/*
 * Drives the game frame by frame as the engine would: Application.LoadLevel only marks a level,
 * and at the end of that frame the builder registered in Engine.scenes runs, storing the new
 * level's GameSetup in setup for PlayLevel to read. Main plays the tapped level and then, after
 * btn_next, the level loaded next. Input goes in through Engine.Tap, buttons clicked by name and
 * SendMessage calls standing in for physics.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the scripts: loads the level-selection screen, taps an unlocked level as
/// a player would, then plays the level to its end and the next one, printing what the screen shows.
/// </summary>
public static class Program {

	/// <summary>
	/// Each frame advances Time by this, so Run(1) is about 30 frames.
	/// </summary>
	const float frame = 1 / 30f;
	static GameSetup setup;

	static void Run (float seconds) {
		for (float t = 0; t < seconds; t += frame) {
			Engine.Frame (frame);
		}
	}

	static void Click (string button) {
		Console.WriteLine ("Press " + button);
		// Find sees only objects active in the hierarchy, so the button's dialogue must be
		// showing.
		GameObject.Find (button).GetComponent<Button> ().Click ();
	}

	public static void Main () {
		LevelSelection selection = null;
		Engine.scenes[Scenes.levelSelection] = () => selection = Scenes.LevelSelection ();
		Engine.scenes[Scenes.level] = () => setup = Scenes.Level ();
		Application.LoadLevel (Scenes.levelSelection);
		// The first frame ends by building the selection scene; the next runs its scripts' Start.
		Run (2 * frame);

		int unlocked = selection.levels.Count (level => level.GetComponent<BoxCollider> ().enabled);
		Console.WriteLine ("Level selection: " + unlocked + " of " + selection.levels.Length + " levels unlocked");
		// With three unlocked this taps levels[2], named "3".
		GameObject tapped = selection.levels[unlocked - 1];
		Console.WriteLine ("Tap on level " + tapped.name);
		Engine.Tap (Scenes.ScreenPoint (tapped));
		Engine.Frame (frame);
		Console.WriteLine ("Loading shown: " + selection.loading.activeSelf + "; level chosen: " + LevelSelection.levelSeleted);
		Console.WriteLine ("Level loaded: scene " + Application.loadedLevel);
		PlayLevel ();
		Click ("btn_next");
		Engine.Frame (frame);
		PlayLevel ();
	}

	static void PlayLevel () {
		Engine.Frame (frame);
		Console.WriteLine ("Mission dialogue shown: " + setup.missionStatementDialogue.activeSelf + "; paused: " + GameSetup.pauseActive);
		Click ("btn_Play");
		for (int second = 1; second <= 3; second++) {
			Run (1);
			Console.WriteLine ("After " + second + " s: level dialogue " + setup.levelDialogue.activeSelf + ", time " + setup.timeText.text + ", cash " + setup.cashText.text + ", " + setup.levelText.text);
		}

		// Physics' part: the car moves by its velocity, and the zone hears of it while it is inside.
		GameObject car = setup.carPlayScript.car[0], zone = GameObject.Find ("ParkingZone");
		Rigidbody body = car.GetComponent<Rigidbody> ();
		Console.WriteLine ("Drive the car into the parking zone");
		// At 8 units a second the car gains about 0.27 a frame: it comes within 3 of the zone at z
		// 20 after 64 frames and is stopped once past 19, at about z 19.2.
		body.velocity = new Vector3 (0, 0, 8);
		while (!CarDetection.isCarparked) {
			if (car.transform.position.z >= 19) {
				body.velocity = new Vector3 ();
			}
			car.transform.position = car.transform.position + body.velocity * frame;
			string text = zone.GetComponent<CarDetection> ().parkingText.text;
			if (Vector3.Distance (car.transform.position, zone.transform.position) < 3) {
				zone.SendMessage ("OnTriggerStay", car.GetComponent<Collider> ());
			}
			Engine.Frame (frame);
			// text was read before the frame, so only changes are printed.
			if (text != zone.GetComponent<CarDetection> ().parkingText.text) {
				Console.WriteLine ("Car at " + car.transform.position + ", parking text: \"" + zone.GetComponent<CarDetection> ().parkingText.text + "\"");
			}
		}
		Console.WriteLine ("Parked at " + car.transform.position + ", facing " + car.transform.eulerAngles + "; the helper shows: " + GameObject.Find ("CivilianHelper").activeSelf);
		while (!setup.successDialogue.activeSelf) {
			Run (0.5f);
			Console.WriteLine ("Helper at " + GameObject.Find ("CivilianHelper").transform.position);
		}
		Console.WriteLine ("Success dialogue shown; LevelOpen is now " + PlayerPrefs.GetInt ("LevelOpen"));
	}
}
