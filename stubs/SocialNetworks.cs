// Stand-in for the phone's share sheet, which is not on this machine: it logs what is shared
// and keeps it.
using UnityEngine;

public static class SocialNetworks {
	public static string shared;

	public static void ShareURL (string title, string url)
	{
		shared = title + " " + url;
		Debug.Log ("Shared: " + shared);
	}
}
