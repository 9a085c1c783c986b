using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cross-promotion ad: its link, its image and the button made for it.
/// </summary>
public class parseAds {
	public string link;
	public Texture2D image;
	public Button assingedButton;
}
