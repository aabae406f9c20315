// Stand-in for the StartApp ad SDK, which is not on this machine: loadAd marks an ad as loaded,
// and a back press shows it once (logged, and kept as AdsManager's last ad for the host to show).
using UnityEngine;

namespace StartApp {

	public static class StartAppWrapper {
		static bool loaded;

		public static void loadAd ()
		{
			loaded = true;
		}

		public static bool onBackPressed (string gameObjectName)
		{
			if (!loaded)
				return false;
			loaded = false;
			AdsManager.lastAd = "StartApp";
			Debug.Log ("StartApp ad shown on back press from " + gameObjectName);
			return true;
		}
	}
}
