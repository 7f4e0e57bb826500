/*
 * Draws a small on-screen button that saves a screenshot named like Screen_0.png, with the counter
 * rising each shot, and uses ScreenShotRes as the size multiplier. ExecuteInEditMode shows the
 * button in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class pu_ScreenshotController : MonoBehaviour {

	public bool takeShot;   
	private int shotCounter;
	public int ScreenShotRes=1;
	public string ScreenShotName="Screen";

	void Start() {


	}




	void TakeScreenie(){
		
		Application.CaptureScreenshot( ScreenShotName + "_" + shotCounter + ".png" , ScreenShotRes  );
		shotCounter++;
	}

	void OnGUI () {
		if ( GUI.Button(new Rect(0,0,50,10), "Scr")) {
			TakeScreenie();
		}
	}
}
