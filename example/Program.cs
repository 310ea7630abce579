// The start: does the engine's part. It registers the scenes in build order, loads the first one,
// runs frames at 30 a second and passes taps and contacts read from standard input to the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		// Both sizes come from the arguments only when at least two are given, so a single
		// argument leaves 640 by 960; int.Parse throws on a word that is not a whole number.
		int width = args.Length > 1 ? int.Parse(args[0]) : 640;
		int height = args.Length > 1 ? int.Parse(args[1]) : 960;
		Scenes.Start(width, height);
		Run(Console.In);
		// Preferences are written once, after commands run out or the game sets Host.quit.
		PlayerPrefs.Save();
	}

	/// <summary>Carries out commands, one a line, until the input ends or the game quits.</summary>
	public static void Run (TextReader input) {
		string line;
		while (!Host.quit && (line = input.ReadLine()) != null) {
			// Null separators split on any whitespace and drop empty pieces, so "  tap  3 4 "
			// gives three words and a blank line gives none and is skipped.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 0) {
				Command(w);
			}
		}
	}

	static void Command (string[] w) {
		float x, y;
		string c = w[0];
		// Invariant culture keeps "1.5" readable under any locale; "tap 1,5 2" fails both parses
		// and, having three words, ends up as an unknown command.
		if (c == "tap" && w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Host.Tap(x, y);
		} else if (c == "tap" && w.Length == 2) {
			GameObject g = Named(w[1]);
			if (g) {
				Vector3 p = Host.ScreenPoint(g);
				Host.Tap(p.x, p.y);
			}
		} else if (c == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			Host.Run(x);
		} else if (w.Length == 3 && Array.IndexOf(new[] { "enter", "leave", "hit", "stay", "part" }, c) >= 0) {
			Contact(c, w[1], w[2]);
		} else if (c == "load" && w.Length >= 2) {
			try {
				// Scene names may hold spaces, as in "Act 1 1", so the words after "load" are
				// joined again with single spaces; a name the host rejects is printed instead of
				// ending the run.
				Host.Load(string.Join(" ", w, 1, w.Length - 1));
			} catch (ArgumentException e) {
				Host.Print(e.Message);
			}
		} else if (c == "show") {
			Host.Print("scene " + Application.loadedLevelName);
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)) as TextMesh[]) {
				if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)) {
					Host.Print("  " + t.name + ": " + t.text);
				}
			}
		} else if (c == "prefs") {
			foreach (var p in PlayerPrefs.All) {
				Host.Print("  " + p.Key + " = " + p.Value);
			}
		} else {
			Host.Print("unknown command: " + string.Join(" ", w));
		}
	}

	static GameObject Named (string name) {
		GameObject g = Host.Find(name);
		if (!g) {
			Host.Print("no active object named " + name);
		}
		return g;
	}

	/// <summary>Tells both sides of a trigger or collision contact, as the physics step would.</summary>
	static void Contact (string kind, string first, string second) {
		GameObject a = Named(first), b = Named(second);
		// Named has already reported any missing object, so the collider message prints only when
		// both objects were found.
		if (!a || !b || !a.collider || !b.collider) {
			if (a && b) Host.Print("both objects need a collider");
			return;
		}
		if (kind == "enter" || kind == "leave") {
			string message = kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			b.SendMessage(message, a.collider);
			a.SendMessage(message, b.collider);
		} else if (kind == "stay") {
			// "stay" only records the ordered pair once; "stay a b" and "stay b a" are separate
			// entries, and no message is sent here.
			if (!Host.touching.Exists(p => p.Key == a.collider && p.Value == b.collider)) {
				Host.touching.Add(new KeyValuePair<Collider, Collider>(a.collider, b.collider));
			}
		} else {
			// Only "hit" and "part" get here; both drop the recorded pair before sending, and each
			// side gets a Collision that wraps the other's collider.
			Host.touching.RemoveAll(p => p.Key == a.collider && p.Value == b.collider);
			string message = kind == "hit" ? "OnCollisionEnter" : "OnCollisionExit";
			a.SendMessage(message, new Collision(b.collider));
			b.SendMessage(message, new Collision(a.collider));
		}
		// One frame runs after every contact, so scripts react before the next command is read.
		Host.Frame();
	}
}
