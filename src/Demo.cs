/*
 * Exposes each AdsManager display call as a public parameterless method, so UI buttons can show or
 * hide the banner or trigger interstitials and videos; Start and Update are empty and nothing
 * holds state.
 */
using UnityEngine;

public class Demo : MonoBehaviour {


	void Start ()
	{
	
	}
	

	void Update ()
	{
	
	}

	public void ShowBanner()
	{		
		AdsManager.ShowBanner();
	}

	public void HideBanner()
	{		
		AdsManager.HideBanner();
	}

	public void ShowAdmobInterstitial()
	{		
		AdsManager.ShowAdmobInterstitial();
	}

	public void ShowUnity()
	{		
		AdsManager.ShowUnity();
	}

	public void ShowHeyzapVideo()
	{
		AdsManager.ShowHeyzapVideo();
	}

	public void ShowHeyzapInterstitial()
	{		
		AdsManager.ShowHeyzapInterstitial();
	}

	public void ShowUnityHeyzap()
	{		
		AdsManager.showUnityHeyzappVideo();
	}

	public void ShowAdmobHeyzap()
	{		
		AdsManager.ShowAdmobHeyzapInterstitial();
	}
}
