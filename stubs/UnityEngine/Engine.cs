// Stand-in for the Unity engine's frame loop and services (Time, Input, PlayerPrefs, Application,
// Screen, Debug, Resources). Engine is the engine's own part: only the example and tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		// Builds a scene's objects when Application.LoadLevel loads its index.
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour owner, string method, float time)> ();
		internal static int? levelToLoad;
		static int frame;

		// Runs one frame of the given length: Start, Update, Invoke, coroutines, then any level load.
		public static void Frame (float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] behaviours = GameObject.all.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (Runs (behaviour) && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (Runs (behaviour) && behaviour.started) {
					behaviour.Call ("Update");
				}
			}
			foreach (var invoke in invokes.ToArray ()) {
				if (invoke.time <= Time.time) {
					invokes.Remove (invoke);
					if (!invoke.owner.destroyed) {
						invoke.owner.Call (invoke.method);
					}
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (coroutine);
				} else if (coroutine.frame != frame && coroutine.Ready ()) {
					Step (coroutine);
				}
			}
			Input.mouseButtonDown = false;
			Input.keysDown.Clear ();
			if (levelToLoad.HasValue) {
				Load (levelToLoad.Value);
			}
		}

		static bool Runs (MonoBehaviour behaviour) {
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Load (int level) {
			levelToLoad = null;
			foreach (GameObject g in GameObject.all.ToArray ()) {
				Transform root = g.transform;
				while (root.parent != null) {
					root = root.parent;
				}
				if (!root.gameObject.persistent) {
					g.destroyed = true;
					g.components.ForEach (c => c.destroyed = true);
					GameObject.all.Remove (g);
				}
			}
			Application.loadedLevel = level;
			if (scenes.ContainsKey (level)) {
				scenes[level] ();
			}
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, frame = frame };
			coroutines.Add (coroutine);
			Step (coroutine);
			return coroutine;
		}

		static void Step (Coroutine coroutine) {
			if (coroutine.routine.MoveNext ()) {
				coroutine.wait = coroutine.routine.Current;
				coroutine.since = Time.time;
			} else {
				coroutines.Remove (coroutine);
			}
		}

		// A tap (mouse button 0 down) at a screen point, seen by the next frame.
		public static void Tap (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.mouseButtonDown = true;
		}

		// A key going down, seen by the next frame.
		public static void Press (KeyCode key) {
			Input.keysDown.Add (key);
		}

		// Starts afresh, as a new run of the player would: no objects, prefs, waits or time.
		public static void Reset () {
			GameObject.all.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			scenes.Clear ();
			PlayerPrefs.prefs.Clear ();
			Debug.logged.Clear ();
			levelToLoad = null;
			Application.loadedLevel = 0;
			Time.time = 0;
			Time.timeScale = 1;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float since;
		internal int frame;

		internal bool Ready () {
			WaitForSeconds seconds = wait as WaitForSeconds;
			WWW www = wait as WWW;
			return seconds != null ? Time.time - since >= seconds.seconds : www == null || www.isDone;
		}
	}

	// Counted in scaled time.
	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool mouseButtonDown;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return prefs.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "persistentDataPath")).FullName;
		// The address last opened, as the device's browser would have been handed it.
		public static string openedURL;

		// At the end of this frame the scene's objects go and the level is loaded.
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		public static void OpenURL (string url) {
			openedURL = url;
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug {
		public static List<string> logged = new List<string> ();

		public static void Log (object message) {
			logged.Add (message + string.Empty);
			Console.WriteLine ("  [log] " + message);
		}

		public static void LogError (object message) {
			logged.Add (message + string.Empty);
			Console.WriteLine ("  [error] " + message);
		}
	}

	// Missing art: each asset is a blank placeholder of its name.
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static T Load<T> (string path) where T : Object, new() {
			Object asset;
			if (!assets.TryGetValue (typeof (T).Name + "/" + path, out asset)) {
				assets[typeof (T).Name + "/" + path] = asset = new T { name = path };
			}
			return (T)asset;
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) { }
	}
}
