using UnityEngine;
using LitJson;

/// <summary>
/// Unlocks level items from saved progress and loads the level scene for the one tapped.
/// </summary>
public class LevelSelection : MonoBehaviour {


	public bool check;				//for onClick event on Level Items
	public GameObject backBtn;
	public GameObject loading;
	RaycastHit hit;					
	public GameObject []levels;		//array of all the available levels
	AudioSource audioSource;		// audio source component for the buttton sound
	[Range(0,10)]
	public int levelOpen;			// how many levels are unlocked , default 1
	public AudioClip buttonSound;

	/// <summary>
	/// Static, so the value outlives the scene load and the level scene can read it.
	/// </summary>
	public static int levelSeleted; // the level seleted

	void Awake()
	{
		//Load Ad if any has expired
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		// A missing key reads as 0, so on first run one level starts unlocked.
		if (PlayerPrefs.GetInt ("LevelOpen") == 0) {
			PlayerPrefs.SetInt("LevelOpen",1);
		}
		// Saved values of 6 or more are written back as 5, capping unlocked levels at 5.
		if (PlayerPrefs.GetInt ("LevelOpen") >= 6) {
			PlayerPrefs.SetInt("LevelOpen",5);
		}

		levelOpen = PlayerPrefs.GetInt ("LevelOpen");
	}


	void Start () {
		//Show the ad , loaded on awake function
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		if (GetComponent<AudioSource> ()) {
			audioSource = GetComponent<AudioSource> ();
		}
		buttonSound = Resources.Load<AudioClip> ("button");
	}

	// Update is called once per frame
	void Update () {
		//back coommand for android devices ,returns to home screen
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Loads the scene one before this one in build order.
			Application.LoadLevel(Application.loadedLevel-1);
		}

		//Enable collider if levels are unlocked and also hide the locked icon for unlockable levels
		for (int i =0 ; i < levelOpen ; i++) {
			// Runs every frame; levels must hold at least levelOpen entries or this index throws.
			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
		}

		check  =  Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
		if (check && Input.GetMouseButtonDown (0)) {
			// Any hit other than backBtn counts as a level pick, and its collider name must parse
			// as an integer or Convert.ToInt32 throws.
			if(hit.collider != null && hit.collider.gameObject != backBtn){
				//on button touch start play the sound once
				GetComponent<AudioSource>().PlayOneShot(buttonSound);

				//Switch on the loading scrren
				loading.SetActive(true);

				//get the name of touch object which is the level number
				levelSeleted = System.Convert.ToInt32( hit.collider.name);

				//load the selected level
				Application.LoadLevel(3);
			} else {
				//on button touch start play the sound once
				GetComponent<AudioSource>().PlayOneShot(buttonSound);
				Application.LoadLevel(Application.loadedLevel -1);
			}
		}
	}
}
