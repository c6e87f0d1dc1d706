// Stand-in for the Unity engine's player loop (part of the engine stand-in, not the engine): runs
// Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter and OnLevelWasLoaded as the
// scripts declare them, Invoke, coroutines, delayed Destroy, and loads a scene by calling the
// builder that the host registered for its name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method_name;
			public float at;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<AsyncOperation> operations = new List<AsyncOperation> ();
		static List<KeyValuePair<Object, float>> destroy_queue = new List<KeyValuePair<Object, float>> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static bool loading;
		static string pending_scene;
		static AsyncOperation pending_operation;

		/// <summary>Frames run so far.</summary>
		public static int frame_count;
		/// <summary>Name of the scene loaded last.</summary>
		public static string active_scene = "";
		/// <summary>Every error and exception logged, for the host to report.</summary>
		public static List<string> errors = new List<string> ();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit_requested;

		/// <summary>Every object of the scene and the kept ones, active or not.</summary>
		public static IEnumerable<GameObject> all_objects { get { return objects.ToList (); } }

		public static void register_scene (string name, Action builder) { scenes.Add (new KeyValuePair<string, Action> (name, builder)); }

		public static int scene_index (string name) { return scenes.FindIndex (s => s.Key == name); }

		public static string scene_name (int index) { return scenes[index].Key; }

		/// <summary>Loads at the start of the next frame.</summary>
		internal static void request_scene (string name, AsyncOperation operation)
		{
			pending_scene = name;
			pending_operation = operation;
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the named scene, then wakes
		/// its objects and tells every script of the load.
		/// </summary>
		public static void load_scene (string name)
		{
			bool first = active_scene == "";
			foreach (GameObject go in objects.Where (g => g.transform.parent == null && !g.persistent).ToList ()) {
				destroy_now (go);
			}
			active_scene = name;
			Console.WriteLine ("scene: " + name);
			List<GameObject> before = objects.ToList ();
			loading = true;
			try {
				scenes.First (s => s.Key == name).Value ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.Except (before).Where (g => g.activeInHierarchy).ToList ()) {
				foreach (Component c in go.components.ToList ()) {
					awake_and_enable (c);
				}
			}
			if (!first) {
				broadcast ("OnLevelWasLoaded", scene_index (name));
			}
		}

		/// <summary>The prefab is kept out of the scene: it is found by nothing and never woken.</summary>
		public static GameObject make_prefab (GameObject go)
		{
			foreach (Transform t in go.transform.hierarchy (true)) {
				t.gameObject.is_prefab = true;
				objects.Remove (t.gameObject);
			}
			return go;
		}

		public static void frames (int count, float delta = 1f / 60f)
		{
			for (int i = 0; i < count && !quit_requested; i++) {
				frame (delta);
			}
		}

		public static void frame (float delta = 1f / 60f)
		{
			if (pending_scene != null) {
				string name = pending_scene;
				AsyncOperation operation = pending_operation;
				pending_scene = null;
				load_scene (name);
				if (operation != null) {
					operation.progress = 1f;
					operation.done = true;
				}
			}
			frame_count++;
			Time.unscaledDeltaTime = delta;
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = live_scripts ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started)) {
				if (script.isActiveAndEnabled) {
					script.started = true;
					call (script, "Start", null, false);
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && script.isActiveAndEnabled) {
					call (script, "Update", null, false);
				}
			}
			foreach (Component c in objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).ToList ()) {
				c.tick ();
			}
			// Trigger contacts are checked once a frame, after Update, and only OnTriggerEnter is
			// sent; Unity checks them in the physics step before Update and also sends
			// OnTriggerStay and OnTriggerExit.
			check_triggers ();
			foreach (Invocation i in invokes.Where (i => i.at <= Time.time).ToList ()) {
				invokes.Remove (i);
				if (i.owner) {
					call (i.owner, i.method_name, null, false);
				}
			}
			foreach (Coroutine co in coroutines.ToList ()) {
				if (!co.done && co.stepped_frame < frame_count && ready (co)) {
					step (co);
				}
			}
			foreach (AsyncOperation operation in operations.ToList ()) {
				operation.tick ();
			}
			foreach (var entry in destroy_queue.Where (d => d.Value <= Time.time).ToList ()) {
				destroy_queue.Remove (entry);
				destroy_now (entry.Key);
			}
		}

		static List<MonoBehaviour> live_scripts ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		}

		internal static void broadcast (string method_name, object value)
		{
			foreach (MonoBehaviour script in live_scripts ()) {
				call (script, method_name, value, false);
			}
		}

		internal static MethodInfo find_method (Type type, string method_name)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (x => x.Name == method_name && x.GetParameters ().Length <= 1)
					.OrderByDescending (x => x.GetParameters ().Length).FirstOrDefault ();
				if (m != null) {
					return m;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls a script's method by name, as the engine does for its messages. An exception is
		/// logged and the frame goes on, except inside SendMessage, where it reaches the sender.
		/// </summary>
		internal static bool call (MonoBehaviour script, string method_name, object value, bool rethrow)
		{
			MethodInfo m = find_method (script.GetType (), method_name);
			if (m == null) {
				return false;
			}
			ParameterInfo[] parameters = m.GetParameters ();
			object[] args = null;
			if (parameters.Length == 1) {
				Type p = parameters[0].ParameterType;
				args = new object[] { value == null || p.IsInstanceOfType (value) ? value : Convert.ChangeType (value, p) };
			}
			try {
				object result = m.Invoke (script, args);
				if (result is IEnumerator routine) {
					start_coroutine (script, routine, method_name);
				}
			} catch (TargetInvocationException e) {
				if (rethrow) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
				Debug.LogError (e.InnerException.GetType ().Name + " in " + script.GetType ().Name + "." + method_name + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void awake_and_enable (Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script == null || loading || c.gameObject.is_prefab || !c.gameObject.activeInHierarchy) {
				return;
			}
			if (!script.awoken) {
				script.awoken = true;
				call (script, "Awake", null, false);
			}
			if (script.enabled && c.gameObject.activeInHierarchy) {
				call (script, "OnEnable", null, false);
			}
		}

		internal static void activation_changed (GameObject go, bool now_active)
		{
			if (loading || go.is_prefab) {
				return;
			}
			foreach (Transform t in go.transform.hierarchy (true).ToList ()) {
				GameObject g = t.gameObject;
				if (g.activeInHierarchy != now_active) {
					continue;
				}
				foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour> ().ToList ()) {
					if (now_active) {
						awake_and_enable (script);
					} else if (script.awoken && script.enabled) {
						call (script, "OnDisable", null, false);
						// Coroutines are stopped here only for enabled scripts; Unity stops every
						// coroutine on an object that is deactivated, whether its script is
						// enabled or not.
						script.StopAllCoroutines ();
					}
				}
			}
		}

		internal static void destroy_later (Object obj, float delay)
		{
			if (obj != null) {
				destroy_queue.Add (new KeyValuePair<Object, float> (obj, Time.time + delay));
			}
		}

		static void destroy_now (Object obj)
		{
			if (!obj) {
				return;
			}
			if (obj is Component c) {
				if (c is MonoBehaviour script && script.awoken) {
					if (script.isActiveAndEnabled) {
						call (script, "OnDisable", null, false);
					}
					call (script, "OnDestroy", null, false);
				}
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				coroutines.RemoveAll (co => co.owner == c);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform t in go.transform.hierarchy (true).Reverse ().ToList ()) {
				foreach (Component part in t.gameObject.components.ToList ()) {
					destroy_now (part);
				}
				t.gameObject.destroyed = true;
				objects.Remove (t.gameObject);
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove (go.transform);
			}
		}

		internal static Coroutine start_coroutine (MonoBehaviour owner, IEnumerator routine, string method_name)
		{
			Coroutine co = new Coroutine { owner = owner, method_name = method_name };
			co.stack.Push (routine);
			coroutines.Add (co);
			step (co);
			return co;
		}

		static bool ready (Coroutine co)
		{
			switch (co.waiting_for) {
			case WaitForSeconds _:
				return Time.time >= co.resume_at;
			case AsyncOperation operation:
				return operation.isDone;
			case WWW www:
				return www.isDone;
			case Coroutine other:
				return other.done;
			default:
				return true;
			}
		}

		/// <summary>Runs the coroutine to its next yield; nested enumerators run inside it.</summary>
		static void step (Coroutine co)
		{
			co.stepped_frame = frame_count;
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogError (e.GetType ().Name + " in coroutine of " + co.owner.GetType ().Name + ": " + e.Message);
					more = false;
					co.stack.Clear ();
					break;
				}
				if (!more) {
					co.stack.Pop ();
					continue;
				}
				if (top.Current is IEnumerator nested) {
					co.stack.Push (nested);
					continue;
				}
				co.waiting_for = top.Current;
				if (top.Current is WaitForSeconds wait) {
					co.resume_at = Time.time + wait.seconds;
				}
				return;
			}
			co.done = true;
			coroutines.Remove (co);
		}

		/// <summary>Calls OnTriggerEnter on both sides when two colliders, one a trigger, start to overlap.</summary>
		static void check_triggers ()
		{
			List<Collider> colliders = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider> ().Where (c => c.enabled).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Neither side needs a Rigidbody here; in Unity a trigger event needs a
					// Rigidbody on at least one of the two objects.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.overlaps (b)) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
								call (s, "OnTriggerEnter", b, false);
							}
							foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
								call (s, "OnTriggerEnter", a, false);
							}
						}
					}
				}
			}
			touching = now;
		}

		/// <summary>
		/// Instantiate: copies the object, its children and their components with their fields;
		/// references inside the copied hierarchy point at the copies.
		/// </summary>
		internal static GameObject clone (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Transform> sources = original.transform.hierarchy (true).ToList ();
			bool was_loading = loading;
			loading = true;
			foreach (Transform t in sources) {
				GameObject copy = new GameObject (t.gameObject.name) { tag = t.gameObject.tag, active_self = t.gameObject.active_self };
				map[t.gameObject] = copy;
				map[t] = copy.transform;
				copy.transform.rotation = t.rotation;
				copy.transform.localScale = t.localScale;
				copy.transform.position = t.position - original.transform.position + position;
				if (t != original.transform) {
					copy.transform.parent = (Transform)map[t.parent];
				}
				foreach (Component c in t.gameObject.components.Where (c => !(c is Transform))) {
					Component made = (Component)Activator.CreateInstance (c.GetType ());
					if (c is Behaviour b) {
						((Behaviour)made).is_enabled = b.enabled;
					}
					copy.attach (made);
					map[c] = made;
				}
			}
			loading = was_loading;
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform)).ToList ()) {
				for (Type type = pair.Key.GetType (); type != typeof (MonoBehaviour) && type != typeof (Behaviour) && type != typeof (Component); type = type.BaseType) {
					// Every instance field is copied, private and non-serialized ones too; Unity's
					// Instantiate copies serialized fields and leaves the rest at their defaults.
					foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue (pair.Value, remap (f.GetValue (pair.Key), map));
					}
				}
				((Component)pair.Value).after_clone ();
			}
			GameObject root = (GameObject)map[original];
			root.transform.rotation = rotation;
			if (!loading && root.activeInHierarchy) {
				foreach (Transform t in root.transform.hierarchy (false).ToList ()) {
					foreach (Component c in t.gameObject.components.ToList ()) {
						awake_and_enable (c);
					}
				}
			}
			return root;
		}

		static object remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue (o, out Object copy)) {
				return copy;
			}
			if (value is Array array && !(value is string)) {
				Array copied = (Array)array.Clone ();
				for (int i = 0; i < copied.Length; i++) {
					copied.SetValue (remap (copied.GetValue (i), map), i);
				}
				return copied;
			}
			// Only arrays get their own copy. A List field stays shared between the original and
			// the copy, while Unity's serialization gives the copy a List of its own.
			return value;
		}
	}
}
