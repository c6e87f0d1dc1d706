// Stand-in for the Unity engine's services (part of the engine stand-in, not the engine): time,
// logging, application, screen, saved preferences, camera, sound, animation, physics, navigation
// and scene loading, with only the members that src/ calls. Sound and URLs are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>Scaled seconds since start.</summary>
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always false in this stub; in Unity it is true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log (object message) { Console.WriteLine (message); }

		public static void LogError (object message)
		{
			EngineLoop.errors.Add (message.ToString ());
			Console.WriteLine ("ERROR: " + message);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, LinuxPlayer }

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		/// <summary>The host sets the platform; a phone build is Android.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			EngineLoop.broadcast ("OnApplicationQuit", null);
			EngineLoop.quit_requested = true;
		}

		/// <summary>
		/// Gives the active scene's position in the order the host registered the scenes, where
		/// Unity gives its build index from the build settings.
		/// </summary>
		public static int loadedLevel { get { return EngineLoop.scene_index (EngineLoop.active_scene); } }

		public static void LoadLevel (int index) { EngineLoop.request_scene (EngineLoop.scene_name (index), null); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800 unless the host changes them; in Unity width and height are
		/// read-only and report the real screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static bool lockCursor;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	/// <summary>Kept in a text file, one key a line, written on every change.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The host may point this at another file before the first use.</summary>
		public static string file = Environment.GetEnvironmentVariable ("UNITY_STUB_PREFS") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> all ()
		{
			if (values == null) {
				values = new Dictionary<string, object> ();
				if (File.Exists (file)) {
					foreach (string[] p in File.ReadAllLines (file).Select (l => l.Split ('\t'))) {
						values[p[1]] = p[0] == "i" ? int.Parse (p[2]) : p[0] == "f" ? (object)float.Parse (p[2], CultureInfo.InvariantCulture) : p[2];
					}
				}
			}
			return values;
		}

		static void set (string key, object value)
		{
			all ()[key] = value;
			File.WriteAllLines (file, values.Select (v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t" + Convert.ToString (v.Value, CultureInfo.InvariantCulture)));
		}

		/// <summary>Forgets what was read, so the file is read again (a restart of the program).</summary>
		public static void reload () { values = null; }

		public static bool HasKey (string key) { return all ().ContainsKey (key); }
		public static int GetInt (string key, int default_value = 0) { return all ().TryGetValue (key, out object v) && v is int i ? i : default_value; }
		public static float GetFloat (string key, float default_value = 0f) { return all ().TryGetValue (key, out object v) && v is float f ? f : default_value; }
		public static string GetString (string key, string default_value = "") { return all ().TryGetValue (key, out object v) && v is string s ? s : default_value; }
		public static void SetInt (string key, int value) { set (key, value); }
		public static void SetFloat (string key, float value) { set (key, value); }
		/// <summary>
		/// In this stub, tabs and line breaks in the value become spaces, which keeps the file at
		/// one key a line; Unity stores the string unchanged.
		/// </summary>
		public static void SetString (string key, string value) { set (key, value.Replace ('\t', ' ').Replace ('\n', ' ')); }
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				GameObject go = EngineLoop.objects.FirstOrDefault (g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera> () != null);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Defaults to one second and can be set here; in Unity it is the read-only duration of the
		/// actual clip.
		/// </summary>
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volume = 1f) { Console.WriteLine ("sound: " + (clip == null ? "(no clip)" : clip.name)); }
	}

	public class Texture2D : Object { }

	public class Sprite : Object { }

	public class SpriteRenderer : Component { }

	public class GUIStyle { }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float length;
	}

	/// <summary>Legacy clips: a clip plays for its length over its speed, in scaled time.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;
		float played_at;

		public AnimationState this[string name] { get { return states.TryGetValue (name, out AnimationState s) ? s : null; } }

		public void AddClip (AnimationClip clip, string name) { states[name] = new AnimationState { name = name, length = clip.length }; }

		public bool IsPlaying (string name)
		{
			return playing == name && states.ContainsKey (name) && (Time.time - played_at) * states[name].speed < states[name].length;
		}

		/// <summary>
		/// fade_length is ignored, so the clip switches at once and restarts its timer; Unity
		/// blends over that many seconds.
		/// </summary>
		public void CrossFade (string name, float fade_length)
		{
			playing = name;
			played_at = Time.time;
		}

		public void Stop () { playing = null; }

		internal override void after_clone ()
		{
			states = states.ToDictionary (s => s.Key, s => new AnimationState { name = s.Value.name, speed = s.Value.speed, length = s.Value.length });
		}
	}

	public struct AnimatorStateInfo
	{
		internal string tag;
		public bool IsTag (string tag) { return this.tag == tag; }
	}

	/// <summary>
	/// Without a controller asset: the host names which parameter, when it turns on, enters a
	/// state with a tag and for how long; the state then ends and the tag is empty again.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		List<(string parameter, string tag, float length)> states = new List<(string, string, float)> ();
		string current_tag = "";
		float state_ends;

		public void add_state (string parameter, string tag, float length) { states.Add ((parameter, tag, length)); }

		public void SetBool (string name, bool value)
		{
			bools.TryGetValue (name, out bool was);
			bools[name] = value;
			if (value && !was) {
				SetTrigger (name);
			}
		}

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }

		public void SetTrigger (string name)
		{
			foreach (var s in states.Where (s => s.parameter == name)) {
				current_tag = s.tag;
				state_ends = Time.time + s.length;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			return new AnimatorStateInfo { tag = Time.time < state_ends ? current_tag : "" };
		}

		internal override void after_clone ()
		{
			bools = new Dictionary<string, bool> (bools);
			states = states.ToList ();
		}
	}

	/// <summary>
	/// No body is simulated in this stub, so isKinematic and useGravity change nothing; Unity moves
	/// non-kinematic bodies under gravity and collisions.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	/// <summary>A box of size around the object's position.</summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal bool overlaps (Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 s = (size + other.size) / 2f;
			return Math.Abs (d.x) <= s.x && Math.Abs (d.y) <= s.y && Math.Abs (d.z) <= s.z;
		}

		/// <summary>
		/// Slab test of the ray against the box; the distance of entry, or -1. A ray that starts
		/// inside the box does not hit it.
		/// </summary>
		internal float ray_distance (Vector3 origin, Vector3 direction)
		{
			Vector3 from_center = origin - transform.position;
			if (Math.Abs (from_center.x) <= size.x / 2 && Math.Abs (from_center.y) <= size.y / 2 && Math.Abs (from_center.z) <= size.z / 2) {
				return -1f;
			}
			float near = 0f, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d[i]) < 1e-6f) {
					if (Math.Abs (o[i] - c[i]) > h[i]) {
						return -1f;
					}
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1f;
		}
	}

	/// <summary>
	/// convex is ignored and the mesh is treated as the size box of Collider, where Unity tests
	/// against the mesh itself.
	/// </summary>
	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled, active, non-trigger collider that the ray enters.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float max_distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (Collider c in EngineLoop.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider> ()) {
				// Triggers are never hit here, while Unity's Raycast hits triggers by default
				// (Physics.queriesHitTriggers).
				float d = c.enabled && !c.isTrigger ? c.ray_distance (origin, dir) : -1f;
				if (d >= 0 && d <= max_distance && d < hit.distance) {
					hit = new RaycastHit { collider = c, distance = d, point = origin + dir * d };
				}
			}
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>A scene load: progress climbs to 0.9 and waits there until activation is allowed.</summary>
	public class AsyncOperation
	{
		internal string scene;
		internal bool done;
		bool requested;
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone { get { return done; } }

		internal virtual void tick ()
		{
			if (progress < 0.9f) {
				progress = Math.Min (0.9f, progress + 0.3f);
			} else if (allowSceneActivation && !requested) {
				requested = true;
				EngineLoop.operations.Remove (this);
				EngineLoop.request_scene (scene, this);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (string scene_name)
		{
			AsyncOperation operation = new AsyncOperation { scene = scene_name };
			EngineLoop.operations.Add (operation);
			return operation;
		}

		public static Scene GetActiveScene () { return new Scene { name = EngineLoop.active_scene }; }
	}
}

namespace UnityEngine.AI
{
	/// <summary>Walks straight to its destination at its speed; no navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool stopped;
		public bool hasPath { get; private set; }

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }
		public void ResetPath () { hasPath = false; }

		internal override void tick ()
		{
			if (!enabled || stopped || !hasPath) {
				return;
			}
			transform.LookAt (destination);
			transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
			if (transform.position == destination) {
				hasPath = false;
			}
		}
	}
}

namespace UnityEngine.Animations
{
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void RemoveAllListeners () { listeners.Clear (); }
		public void Invoke () { listeners.ToList ().ForEach (l => l ()); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Type type;
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		/// <summary>
		/// Nothing is ever clicked in this stub, so listeners run only when code calls
		/// onClick.Invoke; Unity invokes it when the button is clicked.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}
