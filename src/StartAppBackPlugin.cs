/*
 * Loads a StartApp ad on start; on Escape, it quits the app only when onBackPressed returns false.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	void Start () {
		StartAppWrapper.loadAd();
	}

	void Update () {

		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (!StartAppWrapper.onBackPressed (gameObject.name)) {

				exit();
			}
		}
	}

	void exit() {
		Application.Quit ();
	}
}
