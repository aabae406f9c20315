// Stand-in for the Unity engine, which is not on this machine and is not rebuilt. It draws,
// simulates and plays nothing: it keeps the objects of the loaded scene and runs their scripts
// frame by frame as the engine's player loop does, with only the members that src/ and the
// console host in example/ call. Player is the host's side of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Player {
		public static List<GameObject> objects = new List<GameObject> ();
		public static string scene, openedURL;
		public static bool quit;
		internal static string pending;
		internal static double clock;
		internal static int frameCount;
		internal static List<(MonoBehaviour target, string method, double due, float repeat)> queue = new List<(MonoBehaviour, string, double, float)> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static void AddScene (string name, Action build)
		{
			scenes[name] = build;
		}

		// Starts the player as a launch does: reads the saved PlayerPrefs and loads the first scene.
		public static void Start (string prefsPath, string firstScene)
		{
			PlayerPrefs.Load (prefsPath);
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			openedURL = pending = null;
			quit = false;
			Load (firstScene);
		}

		// Unloads every object of the scene, with its queued calls, and builds the named one.
		static void Load (string name)
		{
			objects = new List<GameObject> ();
			queue.Clear ();
			scene = name;
			scenes[name] ();
		}

		public static void Frame (float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			var scripts = objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToList ();
			// Unlike Unity, which calls Awake on each script before its Start, this stub never
			// calls Awake.
			foreach (var script in scripts.Where (s => !s.started)) {
				script.started = true;
				script.Call ("Start");
			}
			foreach (var script in scripts)
				script.Call ("Update");
			foreach (var call in queue.Where (c => c.due <= clock).OrderBy (c => c.due).ToList ()) {
				queue.Remove (call);
				if (call.repeat > 0)
					queue.Add ((call.target, call.method, call.due + call.repeat, call.repeat));
				call.target.Call (call.method);
			}
			if (pending != null) {
				var name = pending;
				pending = null;
				Load (name);
			}
		}

		// The key goes down in one frame and comes up in the next.
		public static void Press (KeyCode key, float seconds)
		{
			Input.down = key;
			Frame (seconds);
			Input.down = null;
			Input.up = key;
			Frame (seconds);
			Input.up = null;
		}
	}

	public class GameObject {
		public string name;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		/// <summary>
		/// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A method that no script has is skipped silently here. Unity's SendMessage, with its
		/// default options, logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ())
				script.Call (methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Player.queue.Add ((this, methodName, Player.clock + time, 0));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Player.queue.Add ((this, methodName, Player.clock + time, repeatRate));
		}

		public bool IsInvoking (string methodName)
		{
			return Player.queue.Any (c => c.target == this && c.method == methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		internal void Call (string methodName, params object[] args)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	public struct Vector3 {
		public float x, y, z;
	}

	public class Transform : Component {
		public Vector3 eulerAngles;

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			eulerAngles.x = ((eulerAngles.x + xAngle) % 360 + 360) % 360;
			eulerAngles.y = ((eulerAngles.y + yAngle) % 360 + 360) % 360;
			eulerAngles.z = ((eulerAngles.z + zAngle) % 360 + 360) % 360;
		}
	}

	public class AudioClip {
	}

	// Play on a disabled source waits until the source is enabled, as play on awake does. A
	// one-shot sounds until the end of the next frame.
	public class AudioSource : Behaviour {
		bool playing;
		int shotUntil = -1;

		public bool isPlaying {
			get { return enabled && gameObject.activeSelf && (playing || Player.frameCount <= shotUntil); }
		}

		public void Play ()
		{
			playing = true;
		}

		public void Pause ()
		{
			playing = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			// The clip is ignored: the one-shot lasts until the end of the next frame, whatever
			// its length. Unity plays the given clip through.
			shotUntil = Player.frameCount + 1;
		}
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			// The first active object with a Camera is returned here. Unity picks the camera
			// tagged MainCamera.
			get { return Player.objects.Where (o => o.activeSelf).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class Collider : Component {
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, object> keys = new Dictionary<string, object> ();

		internal static void Load (string file)
		{
			path = file;
			keys = new Dictionary<string, object> ();
			if (File.Exists (path))
				foreach (var fields in File.ReadAllLines (path).Select (line => line.Split ('\t')))
					keys[fields[0]] = fields[1] == "int" ? (object)int.Parse (fields[2]) : fields[2];
		}

		public static string GetString (string key)
		{
			return keys.TryGetValue (key, out var value) && value is string text ? text : "";
		}

		public static void SetString (string key, string value)
		{
			keys[key] = value;
		}

		public static int GetInt (string key)
		{
			return keys.TryGetValue (key, out var value) && value is int number ? number : 0;
		}

		public static void SetInt (string key, int value)
		{
			keys[key] = value;
		}

		/// <summary>
		/// Keys are written to the given file as tab-separated lines, while Unity keeps PlayerPrefs
		/// in platform storage, such as the registry on Windows.
		/// </summary>
		public static void Save ()
		{
			File.WriteAllLines (path, keys.Select (k => k.Key + "\t" + (k.Value is int ? "int" : "string") + "\t" + k.Value));
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		internal static KeyCode? down, up;

		public static bool GetKeyDown (KeyCode key)
		{
			return down == key;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up == key;
		}
	}

	public class AsyncOperation {
	}

	// Scenes load at the end of the frame, so the rest of the calling method still runs.
	public static class Application {
		public static void LoadLevel (string name)
		{
			Player.pending = name;
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			LoadLevel (name);
			return new AsyncOperation ();
		}

		public static void OpenURL (string url)
		{
			Player.openedURL = url;
		}

		public static void Quit ()
		{
			Player.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
