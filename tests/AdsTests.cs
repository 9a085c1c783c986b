/*
 * Checks the ads screen (JSON_Interstitials) against an ad list and images written as local files
 * in a fresh temporary folder and reached through file URLs. Each test builds the screen with
 * Screen and runs it a few frames. It then inspects the buttons, the sprites in
 * imageContainer.instance, the files in the data folder and the scrollbar.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests {

	const float frame = 1 / 30f;
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own temporary folder.
	/// </summary>
	readonly string web = Directory.CreateTempSubdirectory ().FullName;

	/// <summary>
	/// Both statics outlive a level load, as the second-screen test shows, so they are cleared
	/// here; otherwise one test would start with another's list and sprites.
	/// </summary>
	public AdsTests () {
		Engine.Reset ();
		Application.persistentDataPath = Directory.CreateDirectory (web + "/data").FullName;
		JSON_Interstitials.initializedInterstitials = false;
		imageContainer.instance = null;
	}

	/// <summary>
	/// Only the width and height of each encoded image tell the images apart in the assertions.
	/// </summary>
	string Image (string path, int width, int height) {
		File.WriteAllBytes (path, new Texture2D (width, height).EncodeToJPG ());
		return new System.Uri (path).AbsoluteUri;
	}

	// Two ads: the first image already cached on the device, the second only on the web.
	string List (string secondFilename) {
		// The cached first image is 3 wide and its web copy 9, so a width of 3 on screen means the
		// cache was used and nothing was downloaded.
		Image (Application.persistentDataPath + "/ad1.jpg", 3, 2);
		string json = "{\"interstitial\":[{\"link\":\"file:///one\",\"filename\":\"/ad1.jpg\",\"image\":\"" + Image (web + "/web1.jpg", 9, 9) + "\"},"
			+ "{\"link\":\"file:///two\",\"filename\":\"" + secondFilename + "\",\"image\":\"" + Image (web + "/web2.png", 5, 4) + "\"}]}";
		File.WriteAllText (web + "/ads.json", json);
		return new System.Uri (web + "/ads.json").AbsoluteUri;
	}

	/// <summary>
	/// Every field is set before the screen object is activated, and then five frames run: the time
	/// the tests allow for the list fetch and the image loads.
	/// </summary>
	static JSON_Interstitials Screen (string url) {
		new GameObject ("imageContainer").AddComponent<imageContainer> ();
		GameObject screen = Scenes.Make ("Ads", null, new Vector3 ());
		JSON_Interstitials ads = screen.AddComponent<JSON_Interstitials> ();
		ads.url = url;
		ads.someAdsClass = new List<parseAds> ();
		ads.parentInterstitial = new GameObject ("Content").transform;
		ads.prefabInterstitialButton = new GameObject ("Ad").AddComponent<Button> ();
		ads.prefabInterstitialButton.gameObject.AddComponent<Image> ();
		new GameObject ("Label").AddComponent<Text> ().transform.parent = ads.prefabInterstitialButton.transform;
		ads.horizontalScrollbar2 = screen.AddComponent<Scrollbar> ();
		screen.SetActive (true);
		for (int i = 0; i < 5; i++) {
			Engine.Frame (frame);
		}
		return ads;
	}

	[Fact]
	public void EachAdGetsAButtonWithItsImageThatOpensItsLink () {
		JSON_Interstitials ads = Screen (List ("/ad2.jpg"));
		Assert.True (JSON_Interstitials.initializedInterstitials);
		Assert.Equal (2, ads.someAdsClass.Count);
		Assert.Equal (new[] { 3, 5 }, imageContainer.instance.interstitials.ConvertAll (sprite => sprite.texture.width));
		for (int i = 0; i < 2; i++) {
			Button button = ads.someAdsClass[i].assingedButton;
			Assert.Same (ads.parentInterstitial, button.transform.parent);
			Assert.Same (imageContainer.instance.interstitials[i], button.image.sprite);
			Assert.Equal (string.Empty, button.GetComponentInChildren<Text> ().text);
			button.Click ();
			Assert.Equal (i == 0 ? "file:///one" : "file:///two", Application.openedURL);
		}
		// The downloaded second image is saved under its filename in the data folder; its height
		// of 4 matches the 5 by 4 web image.
		Texture2D stored = new Texture2D (1, 1);
		Assert.True (stored.LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/ad2.jpg")));
		Assert.Equal (4, stored.height);
		Assert.Equal (0xD8, File.ReadAllBytes (Application.persistentDataPath + "/ad2.jpg")[1]);

		// Each frame moves the scrollbar on by 0.0005; from 0.995 one step passes the end, and the
		// value wraps to 0.
		float value = ads.horizontalScrollbar2.value;
		Engine.Frame (frame);
		Assert.Equal (value + 0.0005f, ads.horizontalScrollbar2.value);
		ads.horizontalScrollbar2.value = 0.995f;
		Engine.Frame (frame);
		Assert.Equal (0, ads.horizontalScrollbar2.value);
	}

	[Fact]
	public void AFailedFetchLogsAnErrorAndBuildsNothing () {
		JSON_Interstitials ads = Screen (new System.Uri (web + "/missing.json").AbsoluteUri);
		Assert.Contains (Debug.logged, line => line.StartsWith ("ERROR: "));
		Assert.Empty (ads.someAdsClass);
		Assert.False (JSON_Interstitials.initializedInterstitials);
	}

	[Fact]
	public void ASecondScreenReusesTheListAndTheSprites () {
		string url = List ("/ad2.jpg");
		Screen (url);
		List<Sprite> sprites = new List<Sprite> (imageContainer.instance.interstitials);
		// With every file deleted, the second screen can only get its list and sprites from
		// memory.
		Directory.Delete (web, true);
		Application.LoadLevel (1);
		Engine.Frame (frame);
		JSON_Interstitials again = Screen (url);
		Assert.Equal (2, again.someAdsClass.Count);
		Assert.Equal (sprites, imageContainer.instance.interstitials);
		Assert.Same (sprites[1], again.someAdsClass[1].assingedButton.image.sprite);
	}

	[Fact]
	public void AFilenameOutsideTheDataFolderIsNeitherReadNorWritten () {
		Image (web + "/outside.jpg", 7, 7);
		byte[] before = File.ReadAllBytes (web + "/outside.jpg");
		// The filename climbs out of the data folder to a 7-wide file. A width of 5 shows the web
		// image was used instead, and the outside file's bytes stay unchanged.
		Screen (List ("/../outside.jpg"));
		Assert.Equal (5, imageContainer.instance.interstitials[1].texture.width);
		Assert.Equal (before, File.ReadAllBytes (web + "/outside.jpg"));
	}
}
