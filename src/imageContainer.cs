using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the ad sprites for every ads screen; the first one to wake is kept across scene loads.
/// </summary>
public class imageContainer : MonoBehaviour {

	public static imageContainer instance;
	public List<Sprite> interstitials = new List<Sprite>();

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
}
