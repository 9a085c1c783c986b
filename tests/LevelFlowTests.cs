/*
 * Checks GameSetup through a level: mission dialogue, play, countdown and HUD, the success and
 * fail dialogues, level unlocking, pause and the menu buttons, plus ColorSelection and
 * MainButtons. Level builds the level scene for a chosen level and runs one frame. Playing also
 * presses play, and CarPlayTests reuses it.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests {

	const float frame = 1 / 30f;

	/// <summary>
	/// loadedLevel and levelSeleted are set before the scene is built and its first frame runs.
	/// </summary>
	static GameSetup Level (int level) {
		Engine.Reset ();
		Application.loadedLevel = Scenes.level;
		LevelSelection.levelSeleted = level;
		GameSetup setup = Scenes.Level ();
		Engine.Frame (frame);
		return setup;
	}

	internal static GameSetup Playing (int level) {
		GameSetup setup = Level (level);
		setup.btn_Play ();
		Engine.Frame (frame);
		return setup;
	}

	[Fact]
	public void MissionThenPlayCountsDownAndFinishingUnlocksTheLevel () {
		GameSetup setup = Level (4);
		Assert.True (setup.missionStatementDialogue.activeSelf);
		Assert.True (GameSetup.pauseActive);
		Assert.False (setup.pauseButton.activeSelf || setup.timeBar.activeSelf || setup.carControls.activeSelf);

		PlayerPrefs.SetInt ("Cash", 250);
		GameObject.Find ("btn_Play").GetComponent<UnityEngine.UI.Button> ().Click ();
		// One frame after play, 42.6 seconds remain, shown as 043 of 120.
		setup.timePassed = 42.6f + frame;
		Engine.Frame (frame);
		Assert.False (setup.missionStatementDialogue.activeSelf);
		Assert.True (setup.levelDialogue.activeSelf);
		Assert.Equal ("043/120", setup.timeText.text);
		Assert.Equal ("$ 250", setup.cashText.text);
		Assert.Equal ("LEVEL 4", setup.levelText.text);
		Assert.True (setup.GamePlayBtn[0].activeSelf && setup.carControls.activeSelf && setup.switchControlBn.activeSelf && setup.timeBar.activeSelf);
		// About two seconds later the level banner is gone.
		for (int i = 0; i < 61; i++) {
			Engine.Frame (frame);
		}
		Assert.False (setup.levelDialogue.activeSelf);

		// Finishing level 4 stops time, plays the completion sound and sets LevelOpen to 4.
		setup.isLevelFinish = true;
		Engine.Frame (frame);
		Assert.True (setup.successDialogue.activeSelf);
		Assert.Contains (setup.levelComplete, setup.GetComponent<AudioSource> ().played);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelOpen"));

		// Next raises the selected level to 5 and reloads the level scene, which destroys this
		// setup.
		setup.btn_next ();
		Engine.Frame (frame);
		Assert.Equal (5, LevelSelection.levelSeleted);
		Assert.Equal (Scenes.level, Application.loadedLevel);
		Assert.False (setup.gameObject);
	}

	[Fact]
	public void ColourPickedOnTheColourScreenPaintsTheCar () {
		// Button 2 picks carTextures[1]; setting colorSelection to 3 directly leaves the car
		// material without a texture.
		new GameObject ("Colours").AddComponent<ColorSelection> ().btn_Color (2);
		GameSetup setup = Level (1);
		Assert.Same (setup.carTextures[1], setup.carMaterial.mainTexture);

		ColorSelection.colorSelection = 3;
		setup = Level (1);
		Assert.Null (setup.carMaterial.mainTexture);
	}

	[Fact]
	public void MenuPlayGoesToTheNextScreen () {
		Engine.Reset ();
		new GameObject ("Menu").AddComponent<MainButtons> ().Btn_Play ();
		Engine.Frame (frame);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void CrashWinsOverGameOverWhichWinsOverTimeUpAndFiresOnce () {
		GameSetup setup = Playing (1);
		// With all three ends set at once, only the crash dialogue shows, and the fail sound plays
		// once over two frames. Next, game over beats time up, and a timer shorter than one frame
		// ends in time up with the game paused.
		setup.isCrashed = setup.gameOver = true;
		setup.timePassed = 0;
		Engine.Frame (frame);
		Engine.Frame (frame);
		Assert.True (setup.crashDialogue.activeSelf);
		Assert.False (setup.gameOverDialogue.activeSelf || setup.timeUpDialogue.activeSelf);
		Assert.Equal (new[] { setup.levelFail }, setup.GetComponent<AudioSource> ().played.FindAll (clip => clip == setup.levelFail));

		setup = Playing (1);
		setup.gameOver = true;
		setup.timePassed = 0;
		Engine.Frame (frame);
		Assert.True (setup.gameOverDialogue.activeSelf);
		Assert.False (setup.timeUpDialogue.activeSelf);

		setup = Playing (1);
		setup.timePassed = frame / 2;
		Engine.Frame (frame);
		Assert.True (setup.timeUpDialogue.activeSelf);
		Assert.True (GameSetup.pauseActive);
	}

	[Fact]
	public void FinishingAnEarlierLevelNeverLowersLevelOpen () {
		GameSetup setup = Playing (2);
		// A LevelOpen already at 5 is kept when level 2 is finished.
		PlayerPrefs.SetInt ("LevelOpen", 5);
		setup.isLevelFinish = true;
		Engine.Frame (frame);
		Assert.True (setup.successDialogue.activeSelf);
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void EscapePausesOnlyWhileUnpausedAndResumeGoesOn () {
		GameSetup setup = Level (1);
		// Escape before play shows no pause dialogue; after play it pauses and stops time, and
		// resume undoes both.
		Engine.Press (KeyCode.Escape);
		Engine.Frame (frame);
		Assert.False (setup.pauseDialogue.activeSelf);

		setup.btn_Play ();
		Engine.Frame (frame);
		Engine.Press (KeyCode.Escape);
		Engine.Frame (frame);
		Assert.True (setup.pauseDialogue.activeSelf && GameSetup.pauseActive);
		Assert.Equal (0, Time.timeScale);

		setup.btn_Resume ();
		Engine.Frame (frame);
		Assert.False (setup.pauseDialogue.activeSelf || GameSetup.pauseActive);
		Assert.Equal (1, Time.timeScale);

		// Restart reloads the level scene; main goes to scene 0.
		setup.btn_restart ();
		Engine.Frame (frame);
		Assert.Equal (Scenes.level, Application.loadedLevel);
		Assert.False (setup.gameObject);
		setup.btn_main ();
		Engine.Frame (frame);
		Assert.Equal (0, Application.loadedLevel);
	}
}
