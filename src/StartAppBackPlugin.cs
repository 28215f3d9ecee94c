/*
 * Loads a StartApp ad at start and quits the app on Escape unless the ad plugin handles the back
 * press.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd();
	}
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && !StartApp.StartAppWrapper.onBackPressed(this.gameObject.name))
		{  
			exit();
		}
	}

	private void exit(){
		Application.Quit();
	}
}
