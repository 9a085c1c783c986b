/*
 * Runs a level session: a countdown timer, HUD texts and a static pauseActive flag that
 * CarGamePlay also checks. The level starts paused behind the mission dialog. btn_Play unpauses,
 * restarts the timer and shows the level banner for two seconds. Each Update counts down, shows or
 * hides controls from the pause, parking and flight flags, and ends the level. Timing out,
 * isCrashed or gameOver brings up a failure dialog; isLevelFinish brings up the success dialog and
 * unlocks levels. The button handlers pause, resume, or load scenes.
 */
using UnityEngine;
using System.Collections;

public class GameSetup : MonoBehaviour {
	public GameObject timeBar;
	public GameObject successDialogue;
	public GameObject timeUpDialogue;

	public GameObject missionStatementDialogue;

	public GameObject pauseButton;
	public GameObject pauseDialogue;
	public GameObject levelDialogue;
	public GameObject crashDialogue;
	public GameObject gameOverDialogue;
	public GameObject lightButton;
	public GameObject arrow;
	public GameObject cameraSwitchBtn;
	public GameObject miniMap;
	public GameObject truckIcon;
	public GameObject parkingIcon;
	public GameObject carControls;
	public GameObject joySticks;
	public GameObject switchControlBn;
	public GameObject[] GamePlayBtn;

	public TextMesh timeText;
	public TextMesh cashText;
	public TextMesh gameOvercashText;
	public TextMesh timeUpcashText;
	public TextMesh successcashText;
	public TextMesh levelText;
	public float maxTime;
	public float timePassed;
	bool timeUp;
	public GameObject[] cars;
	public GameObject transport;

	public bool isLevelFinish;
	public bool isCrashed;


	public bool gameOver;

	public static bool pauseActive;
	private AudioSource audioSource;
	public AudioClip levelComplete;
	public AudioClip levelFail;
	public AudioClip buttonSound;

	public CarGamePlay carPlayScript;

	public Texture[] carTextures;
	public Material carMaterial;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		MoPubAds.hideBanner();
		timePassed=maxTime;
		pauseActive = true;
		timeUp = false;
		isCrashed = false;
		gameOver = false;
		missionStatementDialogue.SetActive(true);


		pauseButton.SetActive (false);
		timeBar.SetActive (false);
		if(GetComponent<AudioSource>()){
			audioSource=GetComponent<AudioSource>();
		}

		buttonSound=Resources.Load<AudioClip>("button");

		// colorSelection is 1-based: a value of 3 picks carTextures[2], and a value of 0 or past
		// the end leaves the material unchanged.
		for(int i=0;i<carTextures.Length;i++){
			if(ColorSelection.colorSelection-1==i){
				carMaterial.mainTexture=carTextures[i];
			}
		}
		Debug.Log ("Fixed Delta Time"+Time.fixedDeltaTime);

	}
	
	// Update is called once per frame
	void Update () {
		// With timeScale at 0, deltaTime is 0, so the timer holds while paused; btn_Play resets
		// it, discarding time counted behind the mission dialog.
		timePassed -=Time.deltaTime;
		// Rounded and zero-padded, for example 45.6 left of 120 shows "046/120".
		timeText.text=Mathf.Round(timePassed).ToString("000")+"/"+maxTime.ToString("000");
		cashText.text="$ "+PlayerPrefs.GetInt("Cash");
		levelText.text="LEVEL "+LevelSelection.levelSeleted;
		if(pauseActive){
			foreach(GameObject playBtn in GamePlayBtn){
				playBtn.SetActive(false);
			}
			carControls.SetActive(false);
			joySticks.SetActive(false);
			switchControlBn.SetActive(false);
			levelDialogue.SetActive(false);
			timeBar.SetActive(false);

	

		}

		else if(pauseActive==false && CarDetection.isCarparked==false){
			foreach(GameObject playBtn in GamePlayBtn){
				playBtn.SetActive(true);
			}
			if(CarGamePlay.isCarFly==false){
				carControls.SetActive(true);
			}
			if(CarGamePlay.isShifingControl==false){
				switchControlBn.SetActive(true);
			}
			if(CarGamePlay.isCarFly==true){
				joySticks.SetActive(true);
			}

			timeBar.SetActive (true);

		}

		if (Input.GetKeyDown (KeyCode.Escape) && pauseActive == false) {
			btn_Pause ();
		}

		// pauseActive is set inside, so this block runs once even though the crash and game-over
		// flags stay true. Crash takes precedence over game over, and game over over time-out.
		if ((timePassed <= 0 && timeUp ==false)|| (isCrashed==true || gameOver==true)) {
			if(pauseActive == false){
				timeUp=true;
			Time.timeScale = 0;
			timeBar.SetActive (false);
			pauseButton.SetActive (false);
				if(isCrashed==true){
					crashDialogue.SetActive(true);
				}
				else if(gameOver==true){
					gameOverDialogue.SetActive(true);
				}
				else if(timePassed<=0){
				timeUpDialogue.SetActive(true);
				}
			pauseActive = true;
				audioSource.PlayOneShot(levelFail);
				MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
				Debug.Log ("TimeUp");
			}
		}
	
		// If failure and success occur in the same frame, the failure block has already set
		// pauseActive, so the success dialog is skipped.
		if (isLevelFinish == true && pauseActive == false) {
			Time.timeScale = 0;
			pauseActive = true;
			successDialogue.SetActive(true);
			audioSource.PlayOneShot(levelComplete);
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			// LevelOpen only rises: with 3 stored, finishing level 5 stores 5, and finishing level
			// 2 keeps 3.
			if(PlayerPrefs.GetInt("LevelOpen")<LevelSelection.levelSeleted){
				PlayerPrefs.SetInt("LevelOpen",LevelSelection.levelSeleted);
			}
		}
	}

	public void btn_Pause(){
		MoPubAds.showBanner();
		audioSource.PlayOneShot(buttonSound);
		Time.timeScale = 0;
		pauseActive = true;
		pauseDialogue.SetActive (true);
	}

	public void btn_Resume(){
		MoPubAds.hideBanner();
		Time.timeScale = 1;
		pauseActive = false;
		audioSource.PlayOneShot(buttonSound);
		pauseDialogue.SetActive (false);

	}
	public void btn_Play(){
		audioSource.PlayOneShot(buttonSound);
		levelDialogue.SetActive(true);
		// WaitForSeconds uses scaled time, so the banner relies on timeScale being set to 1 below
		// in this same call.
		StartCoroutine ( LevelDelay (2f));
		pauseActive = false;
		timePassed=maxTime;
		Time.timeScale = 1;
		missionStatementDialogue.SetActive(false);

	}
	public void btn_main(){
		audioSource.PlayOneShot(buttonSound);
		Application.LoadLevel (0);
	}

	public void btn_next(){
		audioSource.PlayOneShot(buttonSound);
		// Reloading the current scene with the incremented static level lets scripts such as
		// ObjectRepositioning lay it out for the next level.
		LevelSelection.levelSeleted++;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void btn_restart(){

		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		audioSource.PlayOneShot(buttonSound);
		Application.LoadLevel (Application.loadedLevel);
	}
	IEnumerator LevelDelay(float time){
		yield return new WaitForSeconds(time);
		levelDialogue.SetActive(false);
	}
}
