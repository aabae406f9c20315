// Stand-in for the game's ad manager and the ad networks it reaches (AdMob, Unity Ads, Heyzap),
// which are not on this machine. It fetches no ad: it logs which ad was asked for and keeps it
// as the last ad asked for; the banner calls keep whether the banner shows.
using UnityEngine;

public static class AdsManager {
	public static string lastAd;
	public static bool bannerShown;

	static void Ask (string ad)
	{
		lastAd = ad;
		Debug.Log ("Ad asked for: " + ad);
	}

	public static void ShowBanner ()
	{
		bannerShown = true;
		Debug.Log ("Banner shown");
	}

	public static void HideBanner ()
	{
		bannerShown = false;
		Debug.Log ("Banner hidden");
	}

	public static void ShowAdmobInterstitial ()
	{
		Ask ("AdMob interstitial");
	}

	public static void ShowUnity ()
	{
		Ask ("Unity video");
	}

	public static void ShowHeyzapVideo ()
	{
		Ask ("Heyzap video");
	}

	public static void ShowHeyzapInterstitial ()
	{
		Ask ("Heyzap interstitial");
	}

	public static void showUnityHeyzappVideo ()
	{
		Ask ("Unity or Heyzap video");
	}

	public static void ShowAdmobHeyzapInterstitial ()
	{
		Ask ("AdMob or Heyzap interstitial");
	}

	public static void ShowHeyzapVideoHeyzapInterstital ()
	{
		Ask ("Heyzap video or interstitial");
	}
}
