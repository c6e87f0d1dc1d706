/*
 * Resets the game's static state before each test and then drives scenes frame by frame. fresh
 * clears statics and persistence, gives PlayerPrefs a new temporary file, points http_get at a
 * closed port and captures Console output in a StringWriter. menu and level build on fresh, and
 * find, get and send reach objects by name. serve points http_get at a local listener instead, so
 * it must be called after fresh. Parallel runs are off because all of this state is static and
 * shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh program state, through the example's scenes.</summary>
public static class host
{
	/// <summary>
	/// Scenes.register runs once per process, and later fresh calls reuse that registration.
	/// </summary>
	static bool registered;
	/// <summary>
	/// Replaced on each fresh call. Tests search it for printed lines such as "OpenURL: …".
	/// </summary>
	public static StringWriter output;

	public static void fresh (params (string key, int value)[] prefs)
	{
		if (!registered) {
			Scenes.register ();
			registered = true;
		}
		// A restart: what earlier tests kept alive goes with the next scene load.
		foreach (GameObject g in EngineLoop.objects) {
			g.persistent = false;
		}
		typeof (infinite_object).GetField ("objCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, false);
		game_data.Instance.set_ist_weapon_no (0);
		game_data.Instance.ist_damage = game_data.Instance.ist_clip_size = 0;
		// Each test gets a new empty file, so prefs from earlier tests never carry over. The given
		// prefs are written after the reload, into that file.
		PlayerPrefs.file = Path.GetTempFileName ();
		PlayerPrefs.reload ();
		foreach (var p in prefs) {
			PlayerPrefs.SetInt (p.key, p.value);
		}
		// A closed port on this machine: the lookups fail at once.
		http_get.server = "http://127.0.0.1:9";
		Time.timeScale = 1f;
		// Cleared so that a test checking EngineLoop.errors sees only the errors it caused.
		EngineLoop.errors.Clear ();
		EngineLoop.quit_requested = false;
		GameManager.level_no = 0;
		GameManager1.make_weapon_selection = false;
		GameManager1.isSoundMute = false;
		golden_effect_controller.is_golden_bullet = false;
		read_date.dev_release = read_date_starter.dev_release = false;
		output = new StringWriter ();
		Console.SetOut (output);
	}

	public static void menu (params (string key, int value)[] prefs)
	{
		fresh (prefs);
		load_menu ();
	}

	/// <summary>Preload, run until the fake loading bar has opened the menu.</summary>
	public static void load_menu ()
	{
		EngineLoop.load_scene ("preload");
		// The loop stops after at most 600 frames, so a menu that never opens ends the loop
		// instead of hanging. Two more frames then run inside the menu before the test inspects
		// it.
		for (int i = 0; i < 600 && EngineLoop.active_scene != "main_menu"; i++) {
			EngineLoop.frame ();
		}
		EngineLoop.frames (2);
	}

	/// <summary>Level 1, started, with only the soldier prefab given in the waves.</summary>
	public static InGameGUI level (int soldier_prefab = 0, int waves = 1, params (string key, int value)[] prefs)
	{
		fresh (prefs);
		GameManager.level_no = 1;
		EngineLoop.load_scene ("1");
		// Narrows the spawner to the one prefab at the given index before the start message. For
		// example, soldier_prefab 2 keeps only the third entry.
		enemy_spawner es = get<enemy_spawner> ("enemy_spawner");
		es.soldier_prefabs = new[] { es.soldier_prefabs[soldier_prefab] };
		es.max_waves = waves;
		EngineLoop.frames (2);
		send ("game_starter", "start_the_game");
		EngineLoop.frames (30);
		return get<InGameGUI> ("ingamegui");
	}

	public static GameObject find (string name) { return Program.find (name); }

	public static T get<T> (string name) { return find (name).GetComponent<T> (); }

	public static void send (string name, string method, object value = null)
	{
		// Without a value the one-argument SendMessage is used, so null can never be sent as an
		// argument.
		if (value == null) {
			find (name).SendMessage (method);
		} else {
			find (name).SendMessage (method, value);
		}
	}

	public static GameObject[] tagged (string tag) { return GameObject.FindGameObjectsWithTag (tag); }

	public static void shoot_at (GameObject target)
	{
		Camera.main.transform.LookAt (target.transform.position);
		send ("Player", "shoot_pressed");
	}

	/// <summary>Serves the fixed hosts' pages on this machine while the test runs.</summary>
	public static HttpListener serve (string country_json)
	{
		// Tries ports from 18080 upward until one starts. There is no upper bound.
		for (int port = 18080; ; port++) {
			HttpListener listener = new HttpListener ();
			listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			try {
				listener.Start ();
			} catch (HttpListenerException) {
				continue;
			}
			// On a background thread, a path starting with /json gets the country JSON, and any
			// other path gets a store link with the path appended. Any exception, such as the one
			// thrown when the listener is closed, ends the thread.
			new Thread (() => {
				while (listener.IsListening) {
					try {
						HttpListenerContext c = listener.GetContext ();
						string body = c.Request.Url.AbsolutePath.StartsWith ("/json") ? country_json : "https://play.google.com/store/apps/details?id=served" + c.Request.Url.AbsolutePath;
						byte[] bytes = Encoding.UTF8.GetBytes (body);
						c.Response.OutputStream.Write (bytes, 0, bytes.Length);
						c.Response.Close ();
					} catch (Exception) {
						return;
					}
				}
			}) { IsBackground = true }.Start ();
			http_get.server = "http://127.0.0.1:" + port;
			return listener;
		}
	}
}
