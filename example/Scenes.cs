using UnityEngine;

/// <summary>
/// Does the scene files' part: builds, with the project's own components, the objects each scene
/// holds, inactive while their fields are set and then woken, as a scene load does.
/// </summary>
public static class Scenes {

	public const int levelSelection = 2;

	// Where a point in front of the main camera (at the origin, facing +z) lies on the screen.
	public static Vector3 ScreenPoint (GameObject target) {
		Vector3 p = target.transform.position;
		return new Vector3 (Screen.width / 2f + p.x * 100, Screen.height / 2f + p.y * 100, 0);
	}

	public static GameObject Make (string name, Transform parent, Vector3 position) {
		GameObject made = new GameObject (name);
		made.SetActive (false);
		made.transform.parent = parent;
		made.transform.position = position;
		return made;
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
		screen.SetActive (true);
		return selection;
	}
}
