/*
 * Scales positions laid out for an 800x480 screen to the current screen size, and reports an
 * Escape press this frame.
 */
using UnityEngine;

public class Utils{
	public  Utils() {}

	/* Utils Functions */
	/*  Assuming 800x480 */
	public static float getX(float valX) {
		// For example, 400 becomes 50 percent, so 800 on a 1600-pixel-wide screen.
		float perValue = (valX / 800) * 100;

		return (perValue / 100) * Screen.width;
	}
	
	public static float getY(float valY) {
		float perValue = (valY / 480) * 100;

		return (perValue / 100) * Screen.height;
	}


	public static float percX(float valX){
		float perValue = (valX / 800) * 100;
		
		return (perValue / 100) * Screen.width;
		
		
	}
	
	public static float percY(float valY){
		float perValue = (valY / 480) * 100;
		
		return (perValue / 100) * Screen.height;
	}


	public bool isBackKeyPressed() {
		return Input.GetKeyDown (KeyCode.Escape);


	}

	

}
