/*
 * Tests drive the level selection screen through a simulated engine: each builds a fresh screen
 * from a stored unlock count and runs one frame, then taps or presses keys and checks the selected
 * level, loading overlay, played sound and loaded scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share statics (pauseActive, levelSeleted, PlayerPrefs, Time): one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelSelectionTests {

	const float frame = 1 / 30f;

	/// <summary>
	/// Resets the engine, stores the unlock count and marks this scene loaded, then runs one frame
	/// so the screen's setup runs before the test acts.
	/// </summary>
	static LevelSelection Screen (int levelOpen) {
		Engine.Reset ();
		PlayerPrefs.SetInt ("LevelOpen", levelOpen);
		Application.loadedLevel = Scenes.levelSelection;
		LevelSelection selection = Scenes.LevelSelection ();
		Engine.Frame (frame);
		return selection;
	}

	[Fact]
	public void TapOnUnlockedLevelPicksItAndLoadsTheLevelScene () {
		LevelSelection selection = Screen (3);
		AudioSource sound = selection.GetComponent<AudioSource> ();

		Engine.Tap (Scenes.ScreenPoint (selection.levels[2]));
		Engine.Frame (frame);

		Assert.Equal (3, LevelSelection.levelSeleted);
		Assert.True (selection.loading.activeSelf);
		Assert.Equal (new[] { selection.buttonSound }, sound.played);
		// The third button, index 2, loads scene 3.
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void FirstRunUnlocksOneLevelAndSavedLevelsAreCappedAtFive () {
		LevelSelection selection = Screen (0);
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (new[] { true, false }, selection.levels.Take (2).Select (l => l.GetComponent<BoxCollider> ().enabled));

		selection = Screen (7);
		// A saved count of 7 is stored back as 5.
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (5, selection.levels.Count (l => l.GetComponent<BoxCollider> ().enabled && !l.GetComponent<SpriteRenderer> ().enabled));
	}

	[Fact]
	public void BackButtonOrEscapeGoesBackAndALockedLevelDoesNothing () {
		LevelSelection selection = Screen (1);
		// Cleared first, so the later check shows the locked tap left it unchanged.
		LevelSelection.levelSeleted = 0;
		Engine.Tap (Scenes.ScreenPoint (selection.levels[1]));
		Engine.Frame (frame);
		Assert.False (selection.loading.activeSelf);
		Assert.Equal (Scenes.levelSelection, Application.loadedLevel);
		Assert.Equal (0, LevelSelection.levelSeleted);

		Engine.Tap (Scenes.ScreenPoint (selection.backBtn));
		Engine.Frame (frame);
		// Going back loads the scene index just before the selection screen.
		Assert.Equal (Scenes.levelSelection - 1, Application.loadedLevel);

		selection = Screen (1);
		Engine.Press (KeyCode.Escape);
		Engine.Frame (frame);
		Assert.Equal (Scenes.levelSelection - 1, Application.loadedLevel);
	}
}
