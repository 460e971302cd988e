/*
 * Writes a PNG screenshot into the application data folder on request.
 */
using UnityEngine;

public class CapTest : MonoBehaviour {
	
	void Start () {
	}
	
	void ScreenShot() {
		Application.CaptureScreenshot (Application.dataPath + "/screenshotz.png");
	}
}
