// Stand-in for the MoPub ads plug-in: shows no ad and only logs each call.
using UnityEngine;

public static class MoPubAds {
	public static string _interstitialOnSelectionId = "interstitialOnSelection";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void loadAd (string adUnitId) {
		Debug.Log ("MoPub loadAd " + adUnitId);
	}

	public static void showAd (string adUnitId) {
		Debug.Log ("MoPub showAd " + adUnitId);
	}

	public static void showBanner () {
		Debug.Log ("MoPub showBanner");
	}

	public static void hideBanner () {
		Debug.Log ("MoPub hideBanner");
	}
}
