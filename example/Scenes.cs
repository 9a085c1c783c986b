/*
 * Builds each scene's objects the way a scene load would: they are made inactive, fields and
 * components are set, and the roots are activated last, so each script's Awake sees a finished
 * scene. LevelSelection and Level return their main script so the caller can reach its objects.
 * Wire fills whatever public object fields a script still lacks, so objects meant to be shared are
 * assigned before it runs.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the scene files' part: builds, with the project's own components, the objects each scene
/// holds, inactive while their fields are set and then woken, as a scene load does.
/// </summary>
public static class Scenes {

	public const int levelSelection = 2;
	public const int level = 3;

	// Where a point in front of the main camera (at the origin, facing +z) lies on the screen.
	public static Vector3 ScreenPoint (GameObject target) {
		Vector3 p = target.transform.position;
		// Inverts Camera.ScreenPointToRay for the camera at the origin facing +z, at 100 pixels a
		// unit from the centre of the 800 by 480 screen: level 1 at x -3.5 maps to (50, 240).
		return new Vector3 (Screen.width / 2f + p.x * 100, Screen.height / 2f + p.y * 100, 0);
	}

	public static GameObject Make (string name, Transform parent, Vector3 position) {
		GameObject made = new GameObject (name);
		// Inactive before anything is added, so AddComponent calls no Awake yet; the parent is set
		// before the position, which is therefore in world space.
		made.SetActive (false);
		made.transform.parent = parent;
		made.transform.position = position;
		return made;
	}

	// Gives each unset GameObject or TextMesh field of the script an object named after it.
	public static void Wire (Component script) {
		// Only public fields are listed, and one already holding an object is kept; each new
		// object is an inactive child, which waking the parent skips, so it stays hidden until
		// activated.
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			if (field.GetValue (script) == null && field.FieldType == typeof (GameObject)) {
				field.SetValue (script, Make (field.Name, script.transform, new Vector3 ()));
			} else if (field.GetValue (script) == null && field.FieldType == typeof (TextMesh)) {
				field.SetValue (script, Make (field.Name, script.transform, new Vector3 ()).AddComponent<TextMesh> ());
			}
		}
	}

	static void Button (string name, GameObject dialogue, System.Action click) {
		GameObject button = Make (name, dialogue.transform, new Vector3 ());
		// Active under its dialogue, so Find, and Program's Click, reach it only while that
		// dialogue is active.
		button.AddComponent<Button> ().onClick.AddListener (click);
		button.SetActive (true);
	}

	public static GameObject MainCamera () {
		GameObject camera = Make ("MainCamera", null, new Vector3 ());
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		return camera;
	}

	public static LevelSelection LevelSelection () {
		MainCamera ().SetActive (true);
		GameObject screen = Make ("LevelSelection", null, new Vector3 ());
		screen.AddComponent<AudioSource> ();
		LevelSelection selection = screen.AddComponent<LevelSelection> ();
		selection.levels = new GameObject[8];
		for (int i = 0; i < selection.levels.Length; i++) {
			// Levels 1 to 8, one unit apart from x -3.5 to 3.5 at z 5; Physics.Raycast misses a
			// disabled collider, and Program counts only enabled ones as unlocked.
			GameObject level = Make ((i + 1).ToString (), screen.transform, new Vector3 (i - 3.5f, 0, 5));
			level.AddComponent<BoxCollider> ().enabled = false;
			level.AddComponent<SpriteRenderer> ();
			level.SetActive (true);
			selection.levels[i] = level;
		}
		selection.backBtn = Make ("Back", screen.transform, new Vector3 (-3.5f, -2, 5));
		selection.backBtn.AddComponent<BoxCollider> ();
		selection.backBtn.SetActive (true);
		selection.loading = Make ("Loading", screen.transform, new Vector3 ());
		// Activated last, so LevelSelection wakes with levels, backBtn and loading set, and its
		// active children wake with it; loading stays inactive.
		screen.SetActive (true);
		return selection;
	}

	static GameObject Car (string name, Vector3 position) {
		GameObject car = Make (name, null, position);
		car.tag = "car";
		car.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		car.AddComponent<VehicleControl> ();
		car.AddComponent<VehicleGUI> ();
		car.AddComponent<VehicleDamage> ();
		car.AddComponent<CarDamage> ();
		car.AddComponent<BoxCollider> ();
		// The indexer creates the "flying" state; its length becomes 2 s instead of the default 1.
		Make ("carFinal", car.transform, position).AddComponent<Animation> ()["flying"].length = 2;
		return car;
	}

	// The parking level: the camera with GameSetup, the car, its controls and the parking zone.
	public static GameSetup Level () {
		GameObject camera = MainCamera ();
		camera.AddComponent<SmoothFollow> ();
		GameSetup setup = camera.AddComponent<GameSetup> ();
		Wire (setup);
		setup.maxTime = 120;
		setup.GamePlayBtn = new[] { Make ("btn_Pause", camera.transform, new Vector3 ()) };
		setup.carTextures = new[] { new Texture { name = "red" }, new Texture { name = "blue" } };
		setup.carMaterial = new Material ();
		Button ("btn_Play", setup.missionStatementDialogue, setup.btn_Play);
		Button ("btn_next", setup.successDialogue, setup.btn_next);

		GameObject gamePlay = Make ("GamePlay", null, new Vector3 ());
		gamePlay.AddComponent<AudioSource> ();
		CarGamePlay cars = setup.carPlayScript = gamePlay.AddComponent<CarGamePlay> ();
		// Handed over before Wire(cars), so the car script shares GameSetup's objects rather than
		// getting new ones.
		cars.carControls = setup.carControls;
		cars.joysticks = setup.joySticks;
		cars.flyBtn = setup.switchControlBn;
		Wire (cars);
		cars.joyStickLeft.AddComponent<EasyJoystick> ();
		cars.joyStickRight.AddComponent<EasyJoystick> ();
		cars.gearSlider = Make ("GearSlider", gamePlay.transform, new Vector3 ()).AddComponent<Slider> ();
		cars.Nitrouses = new[] { Make ("Nitrous", gamePlay.transform, new Vector3 ()) };
		cars.Nitrouses[0].AddComponent<ParticleSystem> ();
		cars.carIcons = new[] { Make ("CarIcon", gamePlay.transform, new Vector3 ()), Make ("CarIcon2", gamePlay.transform, new Vector3 ()) };
		cars.car = new[] { Car ("Car", new Vector3 ()), Car ("Car2", new Vector3 (5, 0, 0)) };

		GameObject zone = Make ("ParkingZone", null, new Vector3 (0, 0, 20));
		zone.AddComponent<AudioSource> ();
		CarDetection detection = zone.AddComponent<CarDetection> ();
		detection.carPlayScript = cars;
		detection.parkingText = Make ("ParkingText", zone.transform, new Vector3 ()).AddComponent<TextMesh> ();
		detection.GamePlayObjects = new[] { gamePlay, setup.carControls };
		// Set in world space though it is a child of the zone: at (0.5, 0, 21), turned 90° about
		// y.
		Make ("Parkingref", zone.transform, new Vector3 (0.5f, 0, 21)).transform.eulerAngles = new Vector3 (0, 90, 0);
		// Each destination lies 20 ahead of its car on z: the zone for Car at the origin, and
		// Destination2 at x 5 for Car2.
		cars.destination = new[] { zone, Make ("Destination2", null, new Vector3 (5, 0, 20)) };

		detection.CivilianHelper = Make ("CivilianHelper", null, new Vector3 (3, 0, 21));
		detection.CivilianHelper.AddComponent<Animation> ();
		MoveTowards helper = detection.CivilianHelper.AddComponent<MoveTowards> ();
		helper.targertArray = new[] { Make ("Waypoint", null, new Vector3 (3, 0, 25)).transform, Make ("Waypoint", null, new Vector3 (1, 0, 25)).transform };
		// Woken in this order, the camera with GameSetup first; the objects Wire made stay
		// inactive here.
		foreach (GameObject made in new[] { camera, gamePlay, cars.car[0], cars.car[1], zone }) {
			made.SetActive (true);
		}
		return setup;
	}
}
