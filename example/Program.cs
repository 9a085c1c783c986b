using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the scripts: loads the level-selection screen, runs frames, taps an
/// unlocked level as a player would and prints what the screen shows.
/// </summary>
public static class Program {

	const float frame = 1 / 30f;

	public static void Main () {
		LevelSelection selection = null;
		Engine.scenes[Scenes.levelSelection] = () => selection = Scenes.LevelSelection ();
		Application.LoadLevel (Scenes.levelSelection);
		Engine.Frame (frame);
		Engine.Frame (frame);

		int unlocked = selection.levels.Count (level => level.GetComponent<BoxCollider> ().enabled);
		Console.WriteLine ("Level selection: " + unlocked + " of " + selection.levels.Length + " levels unlocked");
		GameObject tapped = selection.levels[unlocked - 1];
		Console.WriteLine ("Tap on level " + tapped.name);
		Engine.Tap (Scenes.ScreenPoint (tapped));
		Engine.Frame (frame);
		Console.WriteLine ("Loading shown: " + selection.loading.activeSelf + "; level chosen: " + LevelSelection.levelSeleted);
		Console.WriteLine ("Level loaded: scene " + Application.loadedLevel);
	}
}
