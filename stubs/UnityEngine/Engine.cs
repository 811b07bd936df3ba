// Stand-in for Unity's player: the scene list, the frame loop, plain box physics, and the static
// services that the scripts call (Input, Time, PlayerPrefs, Application, Resources, Debug, Screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>Seconds of one frame at timeScale 1.</summary>
		public const float step = 0.02f;
		/// <summary>The build's scenes by index; the host registers them.</summary>
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; public int frame; }
		static List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount;
		internal static int next = -1;

		/// <summary>Drops every object and builds the scene.</summary>
		public static void Load (int index) {
			objects.Clear();
			routines.Clear();
			touching.Clear();
			Application.loadedLevel = index;
			Debug.Log("Loaded scene " + index + " " + scenes[index].name);
			scenes[index].build();
		}

		public static void Frame () {
			frameCount++;
			foreach (MonoBehaviour b in Behaviours(false).Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours(true).Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.frame == frameCount || (r.wait -= Time.deltaTime) > 0) continue;
				routines.Remove(r);
				Resume(r);
			}
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "LateUpdate");
			Contacts();
			if (next >= 0) {
				int index = next;
				next = -1;
				Load(index);
			}
		}

		/// <summary>Components of active objects; with enabledOnly, the started ones' Update set.</summary>
		static List<MonoBehaviour> Behaviours (bool enabledOnly) {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>()
				.Where(b => !enabledOnly || b.enabled).ToList();
		}

		internal static IEnumerable<BoxCollider> Colliders () {
			return objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider>()).Where(c => c && c.enabled).ToList();
		}

		/// <summary>An object with a Rigidbody that starts to overlap another collider: both get
		/// OnTriggerEnter where one is a trigger, else OnCollisionEnter; OnTriggerExit when it ends.</summary>
		static void Contacts () {
			List<BoxCollider> all = Colliders().ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = 0; j < all.Count; j++)
					if (i != j && all[i].rigidbody && (!all[j].rigidbody || j > i) && Overlap(all[i], all[j]))
						now.Add((all[i], all[j]));
			foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !touching.Contains(p))) {
				if (a.isTrigger || b.isTrigger) {
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				} else {
					Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger))) {
				Send(a.gameObject, "OnTriggerExit", b);
				Send(b.gameObject, "OnTriggerExit", a);
			}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>Runs the routine to its first yield, as Unity does.</summary>
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume (Routine r) {
			bool more;
			try { more = r.body.MoveNext(); } catch (Exception e) { Debug.LogError(e); return; }
			if (!more) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wait = wait == null ? 0 : wait.seconds;
			r.frame = frameCount;
			routines.Add(r);
		}

		/// <summary>Calls the named method with the argument on every MonoBehaviour of the object,
		/// enabled or not; false when none has it.</summary>
		internal static bool Send (GameObject o, string methodName, object value) {
			bool found = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				found |= Call(b, methodName, value);
			return found;
		}

		static bool Call (MonoBehaviour b, string methodName, object value = null) {
			MethodInfo m = Method(b.GetType(), methodName, value == null ? 0 : 1);
			if (m == null) return false;
			try { m.Invoke(b, value == null ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static MethodInfo Method (Type type, string methodName, int parameters) {
			MethodInfo m;
			if (!methods.TryGetValue((type, methodName, parameters), out m))
				methods[(type, methodName, parameters)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == parameters);
			return m;
		}
	}

	public enum KeyCode { None, Escape }

	/// <summary>Set by the host for each frame.</summary>
	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool mouseDown, mouseHeld;
		public static KeyCode keyDown;

		public static bool GetMouseButtonDown (int button) { return mouseDown; }
		public static bool GetMouseButton (int button) { return mouseHeld; }
		public static bool GetKeyDown (KeyCode key) { return keyDown == key; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	/// <summary>Ints kept in a file in the working folder, so they last between runs.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return prefs;
			}
		}

		public static int GetInt (string key) {
			int value;
			Prefs.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			if (Prefs.ContainsKey(key) && prefs[key] == value) return;
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel (int index) { LoadLevel(index, index.ToString()); }

		public static void LoadLevel (string name) { LoadLevel(Engine.scenes.FindIndex(s => s.name == name), name); }

		static void LoadLevel (int index, string name) {
			if (index < 0 || index >= Engine.scenes.Count)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.next = index;
		}

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }

		public static void Quit () { Engine.quit = true; }
	}

	public static class Resources {
		/// <summary>A file of that name in Resources/ beside the build, else null; every resource here
		/// is a sound clip.</summary>
		public static Object Load (string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0) return null;
			return new AudioClip { name = path };
		}

		public static T Load<T> (string path) where T : Object { return Load(path) as T; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}
}
