// Console host that does the Unity player's part and no more: it builds the scenes in place of
// the scene files, wires each script's public fields as the inspector would, takes typed
// commands (wait S, click NAME, key Escape, hit) and prints what the screen shows. The scripts'
// own log goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// One frame is 1/30 s, so "wait S" runs S×30 frames rounded: wait 5.1 gives 153 frames and
	/// wait 0.1 gives 3.
	/// </summary>
	const float frame = 1f / 30;

	public static void Main ()
	{
		Register ();
		Player.Start ("PlayerPrefs.txt", "Splash");
		Show ();
		string line;
		// Player.quit is tested before ReadLine, so once a command quits no further line is read;
		// end of input also ends the loop.
		while (!Player.quit && (line = Console.ReadLine ()) != null) {
			Run (line);
			Show ();
		}
	}

	public static void Register ()
	{
		// Each builder wires a script first, because Wire creates the GameObject fields that the
		// following lines then give components or hide.
		Player.AddScene ("Splash", () => {
			var splash = Wire<Splash> (new GameObject ("Splash"));
			splash.LoadingBar = new GameObject ("LoadingBar").AddComponent<Image> ();
			splash.LoadingBar.fillAmount = 0;
			Wire<StartAppBackPlugin> (new GameObject ("StartAppBackPlugin"));
		});
		Player.AddScene ("Main Menu", () => {
			var menu = Wire<MainMenu> (new GameObject ("MainMenu"));
			menu.music.AddComponent<AudioSource> ();
			menu.audio = menu.gameObject.AddComponent<AudioSource> ();
			menu.sound = new AudioClip ();
			Wire<Demo> (new GameObject ("Demo"));
		});
		Player.AddScene ("Safari Stags Hunting", () => {
			var settings = Wire<Settings> (new GameObject ("Settings"));
			settings.FuelFull = new GameObject ("FuelFull").AddComponent<Image> ();
			settings.killedStag = new GameObject ("killedStag").AddComponent<Text> ();
			settings.targetStag = new GameObject ("targetStag").AddComponent<Text> ();
			settings.pausePanel.SetActive (false);
			settings.gameOverPanel.SetActive (false);
			settings.levelCompletedPanel.SetActive (false);
			foreach (var sound in new[] { settings.levelCompletedAudio, settings.gameOverAudio }) {
				var source = sound.AddComponent<AudioSource> ();
				source.enabled = false;
				source.Play ();
			}
			settings.jeep.AddComponent<AudioSource> ().Play ();
			// WheelsMotion goes on the jeep object itself, so its own GameObject fields become
			// named objects of their own.
			Wire<WheelsMotion> (settings.jeep);
			settings.stag.AddComponent<AudioSource> ();
			settings.stag.AddComponent<Collider> ();
			// Level 1 is what the scene keeps when the saved level is outside 1 to 5, as one test
			// checks.
			settings.levelNum = 1;
			var camera = new GameObject ("Main Camera").AddComponent<Camera> ();
			// 25 is the zoomed-out field of view the scope test expects to return to.
			camera.fieldOfView = 25;
			Wire<CamZoomExample> (camera.gameObject).zoomTexture.SetActive (false);
			Wire<AS_Bullet> (new GameObject ("bullet"));
		});
	}

	// Adds the script and gives each of its public GameObject fields an object of that name.
	static T Wire<T> (GameObject owner) where T : MonoBehaviour, new ()
	{
		// Only fields whose type is exactly GameObject are filled, each with a new object named
		// after the field, replacing any value; that name is how click, hit and the tests find
		// them.
		var script = owner.AddComponent<T> ();
		foreach (var field in typeof (T).GetFields ().Where (f => f.FieldType == typeof (GameObject)))
			field.SetValue (script, new GameObject (field.Name));
		return script;
	}

	public static void Run (string line)
	{
		var words = line.Split (' ');
		if (words[0] == "wait") {
			// The invariant culture makes "2.4" mean 72 frames whatever the machine's locale.
			for (int i = 0; i < Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) * 30); i++)
				Player.Frame (frame);
		} else if (words[0] == "click") {
			// Picks the first object whose MonoBehaviour from GetComponent has a public method of
			// that name; the method is invoked with no arguments, and if no object matches nothing
			// is called but the frame still runs.
			var script = Player.objects.Select (o => o.GetComponent<MonoBehaviour> ()).FirstOrDefault (s => s != null && s.GetType ().GetMethod (words[1]) != null);
			script?.GetType ().GetMethod (words[1]).Invoke (script, null);
			Player.Frame (frame);
		} else if (words[0] == "key") {
			Player.Press (Enum.Parse<KeyCode> (words[1]), frame);
		} else if (words[0] == "hit") {
			var stag = Player.objects.Find (o => o.name == "stag");
			// The bullet receives OnTriggerEnter with the stag's collider as if the two had
			// touched, and then one frame runs.
			Player.objects.Find (o => o.name == "bullet")?.SendMessage ("OnTriggerEnter", stag.GetComponent<Collider> ());
			Player.Frame (frame);
		}
	}

	static void Show ()
	{
		// Prints the scene name, then one line per active object with whatever it shows, then a
		// status line of the shared statics.
		Console.WriteLine ("== " + Player.scene);
		foreach (var shown in Player.objects.Where (o => o.activeSelf)) {
			var line = "  " + shown.name;
			var text = shown.GetComponent<Text> ();
			if (text != null && text.enabled)
				line += " \"" + text.text + "\"";
			var image = shown.GetComponent<Image> ();
			if (image != null)
				line += " fill " + image.fillAmount.ToString ("0.000");
			var source = shown.GetComponent<AudioSource> ();
			if (source != null && source.isPlaying)
				line += " (sound playing)";
			var camera = shown.GetComponent<Camera> ();
			if (camera != null)
				line += " fieldOfView " + camera.fieldOfView.ToString ("0.00");
			// Only a nonzero x angle is printed.
			if (shown.transform.eulerAngles.x != 0)
				line += " angle " + shown.transform.eulerAngles.x.ToString ("0.0");
			Console.WriteLine (line);
		}
		Console.WriteLine ("  timeScale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on") + " at volume " + AudioListener.volume
			+ ", banner " + (AdsManager.bannerShown ? "shown" : "hidden") + ", last ad: " + (AdsManager.lastAd ?? "none")
			+ ", opened: " + (Player.openedURL ?? "none") + ", shared: " + (SocialNetworks.shared ?? "none"));
	}
}
