// Stand-in for the Unity engine's player loop: the frame, input, time, log, screen, random numbers
// and PlayerPrefs, as far as src/ and player/ use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static List<KeyCode> keys = new List<KeyCode>();
		static List<GameObject> clicks = new List<GameObject>();
		internal static int mainThread = Environment.CurrentManagedThreadId;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Press(KeyCode key) {
			keys.Add(key);
		}

		public static void Click(GameObject target) {
			clicks.Add(target);
		}

		/// <summary>
		/// Drops the old scene, as loading another one does; static fields and the clock go on.
		/// </summary>
		public static void Clear() {
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components) c.Drop();
			}
			objects.Clear();
			keys.Clear();
			clicks.Clear();
		}

		public static void Frame(float seconds) {
			mainThread = Environment.CurrentManagedThreadId;
			Time.deltaTime = seconds;
			Time.time += seconds;
			Time.realtimeSinceStartup += seconds;
			// Awake here waits for the next Frame after an object is made or shown, where Unity
			// calls it already inside AddComponent or Instantiate for an active object, so a scene
			// built between frames has had no Awake until the first Frame.
			foreach (Behaviour b in Live()) {
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Behaviour b in Live()) {
				if (b.awoken && !b.begun && IsOn(b)) {
					b.begun = true;
					Call(b, "Start");
				}
			}
			Input.down = keys;
			keys = new List<KeyCode>();
			List<GameObject> clicked = clicks;
			clicks = new List<GameObject>();
			foreach (GameObject o in clicked) {
				foreach (Behaviour b in o.components.OfType<Behaviour>().ToList()) {
					if (b.begun && IsOn(b)) {
						Call(b, "OnMouseDown");
						Call(b, "OnClick");
					}
				}
			}
			Run("Update");
			foreach (Animation a in Live().OfType<Animation>()) {
				if (IsOn(a)) a.Advance(seconds);
			}
			Run("LateUpdate");
		}

		public static void Print(string line) {
			Console.WriteLine(Time.time.ToString("0.00").PadLeft(7) + "  " + line);
		}

		static List<Behaviour> Live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
		}

		static bool IsOn(Behaviour b) {
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Run(string method) {
			foreach (Behaviour b in Live()) {
				if (b.begun && IsOn(b)) Call(b, method);
			}
		}

		/// <summary>
		/// Calls a parameterless method of that name, private or inherited, as Unity's messages do.
		/// </summary>
		internal static void Call(Component target, string name) {
			MethodInfo method;
			if (!methods.TryGetValue((target.GetType(), name), out method)) {
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType) {
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(target.GetType(), name)] = method;
			}
			if (method != null) ((Action) method.CreateDelegate(typeof(Action), target))();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input {
		internal static List<KeyCode> down = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Print(message.ToString());
		}

		public static void LogWarning(object message) {
			Engine.Print("warning: " + message);
		}

		public static void LogError(object message) {
			Engine.Print("error: " + message);
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed size in this stub, where Unity reports the real screen or window size through
		/// read-only properties.
		/// </summary>
		public static int width = 1000;
		public static int height = 800;
		public static ScreenOrientation orientation;
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// Ints kept as "key=value" lines in a small file of the working folder.
	/// </summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";

		public static int GetInt(string key, int defaultValue) {
			foreach (string line in Lines()) {
				if (line.StartsWith(key + "=")) return int.Parse(line.Substring(key.Length + 1));
			}
			return defaultValue;
		}

		public static void SetInt(string key, int value) {
			List<string> lines = Lines().Where(l => !l.StartsWith(key + "=")).ToList();
			lines.Add(key + "=" + value);
			File.WriteAllLines(path, lines);
		}

		static string[] Lines() {
			return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		}
	}
}
