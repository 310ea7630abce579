// Stand-in for the Unity engine's player loop and services (Time, Screen, Input, Application,
// PlayerPrefs): the frame loop calls the scripts' messages by name, runs coroutines and loads
// scenes through builders that the host program registers. Host is the stand-in-only entry for
// that program (the example and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine {
	public static class Host {
		/// <summary>Where the lines for scene loads, URLs, posts, purchases and the like go.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Exceptions thrown by the scripts; the engine logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static float frameTime = 1f / 30f;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		internal static double realTime;
		internal static int frame;
		internal static bool building, mouseDown, mouseUp;
		internal static Vector3 mouse;
		static List<string> scenes = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pending;
		/// <summary>Collisions that last: each physics step tells both sides until they part.</summary>
		public static readonly List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();
		/// <summary>A plug-in's answers that come back on the next frame, as from a service.</summary>
		internal static readonly List<Action> answers = new List<Action>();

		/// <summary>Starts over with no objects, no scenes and the given screen.</summary>
		public static void Reset (int width, int height) {
			objects.FindAll(g => g.transform.parentT == null).ForEach(DestroyNow);
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			answers.Clear();
			scenes.Clear();
			builders.Clear();
			Errors.Clear();
			pending = null;
			quit = false;
			Screen.width = width;
			Screen.height = height;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
		}

		/// <summary>Adds a scene to the build; its index is the order of adding.</summary>
		public static void AddScene (string name, Action build) {
			scenes.Add(name);
			builders[name] = build;
		}

		public static void Print (string line) {
			Output.WriteLine(line);
		}

		public static void Load (string name) {
			if (!builders.ContainsKey(name)) {
				throw new ArgumentException("no scene named " + name);
			}
			foreach (GameObject g in objects.ToArray()) {
				if (g.transform.parentT == null && !g.keep) {
					DestroyNow(g);
				}
			}
			routines.RemoveAll(r => !Alive(r));
			pending = null;
			Application.loadedLevelName = name;
			Application.loadedLevel = scenes.IndexOf(name);
			Print("load " + name);
			int kept = objects.Count;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			foreach (GameObject g in objects.GetRange(kept, objects.Count - kept)) {
				if (g.transform.parentT == null) {
					Wake(g);
				}
			}
		}

		internal static void LoadAtFrameEnd (string name) {
			pending = name;
		}

		internal static string SceneAt (int index) {
			return scenes[index];
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, then destroys and scene loads.</summary>
		public static void Frame () {
			frame++;
			realTime += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Action[] due = answers.ToArray();
			answers.Clear();
			Array.ForEach(due, answer => answer());
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour s in scripts) {
				if (s.awoken && !s.started && Runs(s)) {
					s.started = true;
					Call(s, "Start", null);
				}
			}
			if (Time.timeScale > 0f) {
				scripts.ForEach(s => { if (s.started && Runs(s)) Call(s, "FixedUpdate", null); });
				touching.RemoveAll(p => !p.Key || !p.Value || !p.Key.gameObject.activeInHierarchy || !p.Value.gameObject.activeInHierarchy);
				foreach (var p in touching.ToArray()) {
					p.Key.gameObject.SendMessage("OnCollisionStay", new Collision(p.Value));
					p.Value.gameObject.SendMessage("OnCollisionStay", new Collision(p.Key));
				}
			}
			scripts.ForEach(s => { if (s.started && Runs(s)) Call(s, "Update", null); });
			foreach (Coroutine r in routines.ToArray()) {
				if (!Alive(r)) {
					r.done = true;
				} else if (r.resumeAt >= 0f ? Time.time >= r.resumeAt : frame > r.frame) {
					Step(r);
				}
			}
			routines.RemoveAll(r => r.done);
			mouseDown = mouseUp = false;
			foreach (Object o in doomed.ToArray()) {
				if (o is GameObject g) {
					DestroyNow(g);
				} else if (o is Component c && c) {
					Disable(c);
					Call(c, "OnDestroy", null);
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
			doomed.Clear();
			if (pending != null) {
				Load(pending);
			}
		}

		public static void Run (float seconds) {
			for (float t = 0f; t < seconds - frameTime / 2f; t += frameTime) {
				Frame();
			}
		}

		/// <summary>Presses the mouse at a screen point for one frame and releases it the next.</summary>
		public static void Tap (float x, float y) {
			mouse = new Vector3(x, y, 0f);
			mouseDown = true;
			Frame();
			mouseUp = true;
			Frame();
		}

		/// <summary>The active object with that name, or null.</summary>
		public static GameObject Find (string name) {
			return objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>Where the main camera shows the object, in pixels from the bottom left.</summary>
		public static Vector3 ScreenPoint (GameObject g) {
			return Camera.main.WorldToScreenPoint(g.transform.position);
		}

		internal static bool Runs (MonoBehaviour s) {
			return s.enabled && !s.destroyed && s.go.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts () {
			var found = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray()) {
				if (g.activeInHierarchy) {
					foreach (Component c in g.components) {
						if (c is MonoBehaviour s) {
							found.Add(s);
						}
					}
				}
			}
			return found;
		}

		internal static MethodInfo FindMethod (Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) {
							m = candidate;
						}
					}
				}
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a message on a script; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call (Component c, string name, object value) {
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null || c.destroyed) {
				return;
			}
			try {
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) {
					StartRoutine((MonoBehaviour)c, routine, null);
				}
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		static void Report (Exception e) {
			Errors.Add(e.ToString());
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner || !owner.go.activeInHierarchy) {
				Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner + "' is inactive"));
				return null;
			}
			var r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step (Coroutine r) {
			try {
				if (!r.routine.MoveNext()) {
					r.done = true;
					return;
				}
			} catch (Exception e) {
				r.done = true;
				Report(e);
				return;
			}
			r.frame = frame;
			r.resumeAt = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1f;
		}

		static bool Alive (Coroutine r) {
			return !r.done && r.owner && r.owner.go.activeInHierarchy;
		}

		/// <summary>Awake and OnEnable for the scripts of an active tree, unless a scene is being built.</summary>
		internal static void Activated (GameObject g) {
			if (!building) {
				Wake(g);
			}
		}

		static void Wake (GameObject g) {
			if (!g.activeInHierarchy) {
				return;
			}
			foreach (Component c in g.components.ToArray()) {
				Added(c);
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				Wake(child.gameObject);
			}
		}

		internal static void Added (Component c) {
			if (building || !(c is MonoBehaviour s) || !s.go.activeInHierarchy) {
				return;
			}
			if (!s.awoken) {
				s.awoken = true;
				Call(s, "Awake", null);
			}
			if (s.enabled) {
				Call(s, "OnEnable", null);
			}
		}

		/// <summary>OnDisable for the scripts of a tree that went inactive; their coroutines stop.</summary>
		internal static void Deactivated (GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				Disable(c);
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					Deactivated(child.gameObject);
				}
			}
			routines.ForEach(r => r.done |= !Alive(r));
		}

		static void Disable (Component c) {
			if (c is MonoBehaviour s && s.awoken && s.enabled) {
				Call(s, "OnDisable", null);
			}
		}

		static void DestroyNow (GameObject g) {
			if (g.destroyed) {
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				DestroyNow(child.gameObject);
			}
			if (g.activeInHierarchy) {
				Deactivated(g);
			}
			foreach (Component c in g.components) {
				if (c is MonoBehaviour s && s.awoken) {
					Call(s, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform.parentT != null) {
				g.transform.parentT.children.Remove(g.transform);
			}
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
	}

	public static class Screen {
		public static int width = 640, height = 960;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Host.mouse; } }

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Host.mouseDown;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && Host.mouseUp;
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name) {
			Host.LoadAtFrameEnd(name);
		}

		public static void LoadLevel (int index) {
			Host.LoadAtFrameEnd(Host.SceneAt(index));
		}

		public static void OpenURL (string url) {
			Host.Print("open url " + url);
		}

		/// <summary>Saves the prefs, as quitting does, and tells the host to stop.</summary>
		public static void Quit () {
			PlayerPrefs.Save();
			Host.quit = true;
			Host.Print("quit");
		}

		public static void CaptureScreenshot (string filename) {
			Host.Print("screenshot " + filename);
		}
	}

	/// <summary>Kept in a plain key=value file at path, read on first use and written by Save.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static SortedDictionary<string, string> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static SortedDictionary<string, string> Values {
			get {
				if (values == null) {
					values = new SortedDictionary<string, string>(StringComparer.Ordinal);
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int eq = line.IndexOf('=');
							if (eq > 0) {
								values[line.Substring(0, eq)] = line.Substring(eq + 1);
							}
						}
					}
				}
				return values;
			}
		}

		public static IEnumerable<KeyValuePair<string, string>> All { get { return Values; } }

		public static bool HasKey (string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f) {
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat (string key, float value) {
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void Save () {
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) {
				lines.Add(kv.Key + "=" + kv.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}
}
