using UnityEngine;

/// <summary>
/// The colour screen: each colour button passes its 1-based number, which GameSetup applies to the car.
/// </summary>
public class ColorSelection : MonoBehaviour {

	public static int colorSelection;	// the colour seleted, 1-based

	public void btn_Color(int color){
		colorSelection = color;
	}
}
