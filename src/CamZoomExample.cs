/*
 * Eases the main camera's field of view toward 6 or 25 (chosen by zoomInOut) over several Update
 * frames, showing zoomTexture only when the view is narrow.
 */
using UnityEngine;

public class CamZoomExample : MonoBehaviour {
	
	public bool zoom;
	public bool zoomInprogress;
	public GameObject zoomTexture;

	void Start () {
	
	}
	

	void Update () {
		if (zoomInprogress) {
			if(zoom){
				// Lerp never lands exactly on 6, so the 6.1 check is what ends the transition.
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,6,Time.deltaTime *4);
				if(Camera.main.fieldOfView < 10){
					zoomTexture.SetActive(true);
				}
				if(Camera.main.fieldOfView < 6.1){
					zoomInprogress = false;						
				}
			}
			if(!zoom){
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,25,Time.deltaTime *4);	
				if(Camera.main.fieldOfView > 20){
					zoomTexture.SetActive(false);
				}
				if(Camera.main.fieldOfView > 24.9){
					zoomInprogress = false;
				}
			}
		}
	
	}

	public void zoomInOut(){
		zoom = !zoom;
		zoomInprogress = true;
	}

}
