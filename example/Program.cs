// The start of the game: loads the preload scene, runs frames until the main menu is up, then
// reads commands from standard input. Type "help" for the list.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Printed for "help" and also for any first word the switch does not know, including a
	/// misspelt command.
	/// </summary>
	const string help = @"commands:
  call <object-or-tag> <method> [arg]   send a message, as a button or the engine would
  aim <object>                          turn the main camera to the object
  frames <n> | seconds <s>              run frames (60 a second)
  scene <name>                          load preload, main_menu or 1 at once
  show <object>                         active state, position, text, fill
  list [part of a name]                 active objects
  prefs                                 saved preferences
  quit";

	/// <summary>
	/// Searches by name before tag, and at each step prefers an object that is active in the
	/// hierarchy. For example, "store" names nothing in the menu scene, so it falls back to
	/// store_panel through that panel's "store" tag. Returns null when nothing matches.
	/// </summary>
	public static GameObject find (string name)
	{
		// Copied into a list so all_objects is walked once for up to four searches.
		var all = EngineLoop.all_objects.ToList ();
		return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy) ?? all.FirstOrDefault (g => g.name == name)
			?? all.FirstOrDefault (g => g.tag == name && g.activeInHierarchy) ?? all.FirstOrDefault (g => g.tag == name);
	}

	/// <summary>The argument as the receiving method takes it: a number, a word, or an object by name.</summary>
	static object argument (GameObject go, string method, string text)
	{
		// The type is the first parameter of the first public method with that name on a component
		// of go itself, since children are filtered out. A method with no parameters, or no such
		// method, gives string.
		Type type = go.GetComponentsInChildren<MonoBehaviour> ().Where (c => c.gameObject == go).Select (c => c.GetType ().GetMethod (method)).Where (m => m != null)
			.Select (m => m.GetParameters ().FirstOrDefault ()?.ParameterType).FirstOrDefault () ?? typeof (string);
		if (type == typeof (int)) return int.Parse (text);
		// Invariant culture, so "0.5" parses as one half whatever the machine's locale.
		if (type == typeof (float)) return float.Parse (text, System.Globalization.CultureInfo.InvariantCulture);
		if (type == typeof (bool)) return bool.Parse (text);
		if (type == typeof (GameObject)) return find (text);
		// A parameter typed as a component gets that component of the object named by text,
		// fetched through GetComponent<T> built by reflection.
		if (typeof (Component).IsAssignableFrom (type)) {
			return typeof (GameObject).GetMethod ("GetComponent").MakeGenericMethod (type).Invoke (find (text), null);
		}
		return text;
	}


	public static void run (string line)
	{
		// w[0] is the command, w[1] an object, count, scene or filter, w[2] a method and w[3] its
		// argument. Runs of spaces collapse.
		string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		// w[1] is looked up for every command, even "frames 10". Only call, aim and show refuse
		// when nothing is found.
		GameObject go = w.Length > 1 ? find (w[1]) : null;
		if (w.Length > 1 && go == null && new[] { "call", "aim", "show" }.Contains (w[0])) {
			Console.WriteLine ("no object " + w[1]);
			return;
		}
		switch (w[0]) {
		case "call":
			if (w.Length > 3) {
				// When the receiver takes an int, "3" arrives as the number 3; otherwise the text
				// is passed as it is.
				go.SendMessage (w[2], argument (go, w[2], w[3]));
			} else {
				go.SendMessage (w[2]);
			}
			break;
		case "aim":
			Camera.main.transform.LookAt (go.transform.position);
			break;
		case "frames":
			EngineLoop.frames (int.Parse (w[1]));
			break;
		case "seconds":
			// Seconds become frames at 60 a second, truncated: 0.5 gives 30 frames and 0.01 gives
			// 0.
			EngineLoop.frames ((int)(float.Parse (w[1], System.Globalization.CultureInfo.InvariantCulture) * 60));
			break;
		case "scene":
			EngineLoop.load_scene (w[1]);
			break;
		case "show":
			show (go);
			break;
		case "list":
			// With no filter, every active object is listed. A filter matches any part of the
			// name, case-sensitively.
			foreach (GameObject g in EngineLoop.all_objects.Where (g => g.activeInHierarchy && (w.Length < 2 || g.name.Contains (w[1])))) {
				Console.WriteLine ("  " + g.name + (g.tag != "Untagged" ? " [" + g.tag + "]" : ""));
			}
			break;
		case "prefs":
			// Prints the preferences file as stored, or "(none)" before anything has been saved.
			Console.WriteLine (System.IO.File.Exists (PlayerPrefs.file) ? System.IO.File.ReadAllText (PlayerPrefs.file).TrimEnd () : "(none)");
			break;
		case "quit":
			Application.Quit ();
			break;
		default:
			Console.WriteLine (help);
			break;
		}
	}

	static void show (GameObject go)
	{
		// Three states: active in the hierarchy, switched on itself but under an inactive parent,
		// or switched off.
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "hidden by a parent" : "inactive") + " at " + go.transform.position;
		if (go.GetComponent<Text> () != null) s += ", text \"" + go.GetComponent<Text> ().text + "\"";
		if (go.GetComponent<Image> () != null) s += ", fill " + go.GetComponent<Image> ().fillAmount + (go.GetComponent<Image> ().sprite != null ? ", sprite " + go.GetComponent<Image> ().sprite.name : "");
		Console.WriteLine (s);
	}

	public static void Main ()
	{
		// Scenes are registered before the first load so that "preload" can be found by name.
		Scenes.register ();
		EngineLoop.load_scene ("preload");
		// Waits at most 600 frames, ten seconds at 60 a second, for the preload scene to bring up
		// main_menu. If it never does, the prompt opens anyway.
		for (int i = 0; i < 600 && EngineLoop.active_scene != "main_menu"; i++) {
			EngineLoop.frame ();
		}
		// Two more frames let the menu scene run before the first command.
		EngineLoop.frames (2);
		Console.WriteLine ("ready; type help for the commands");
		string line;
		// Reading stops at the end of input or once a quit has been requested.
		while (!EngineLoop.quit_requested && (line = Console.ReadLine ()) != null) {
			// Each line is echoed so a transcript from piped input shows the commands beside their
			// output.
			Console.WriteLine ("> " + line);
			run (line);
		}
	}
}
