// Stand-in for the Unity engine, the host program of src/ (not the engine itself, and no renderer):
// objects, components, transforms and messages, with only the members that src/ calls. The frame
// loop that drives them is EngineLoop in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string object_name = "";
		internal bool destroyed;

		public virtual string name { get { return object_name; } set { object_name = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool a_null = !a, b_null = !b;
			if (a_null || b_null) {
				return a_null && b_null;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object o) { return o is Object other ? this == other : o == null && !this; }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object
		{
			// A component passed here gives a null source and throws in this stub, while Unity
			// clones the component's game object and returns the copied component.
			GameObject source = original as GameObject;
			return Instantiate (original, source.transform.position, source.transform.rotation);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)EngineLoop.clone (original as GameObject, position, rotation);
		}

		public static void Destroy (Object obj, float t = 0f) { EngineLoop.destroy_later (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		/// <summary>Only components of active objects are found; the array has the asked type.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = EngineLoop.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (c => type.IsInstanceOfType (c)).ToArray ();
			Array typed = Array.CreateInstance (type, found.Length);
			Array.Copy (found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active_self = true;
		internal bool is_prefab;
		internal bool persistent;
		internal List<Component> components = new List<Component> ();
		readonly Transform own_transform;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			own_transform = new Transform ();
			attach (own_transform);
			EngineLoop.objects.Add (this);
		}

		public Transform transform { get { return own_transform; } }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void attach (Component c)
		{
			c.owner = this;
			components.Add (c);
		}

		public void SetActive (bool value)
		{
			if (active_self == value) {
				return;
			}
			bool was = activeInHierarchy;
			active_self = value;
			if (was != activeInHierarchy) {
				EngineLoop.activation_changed (this, activeInHierarchy);
			}
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> () { return transform.hierarchy (false).SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray (); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (c => need.type.IsInstanceOfType (c))) {
					AddComponent (need.type);
				}
			}
			Component added = (Component)Activator.CreateInstance (type);
			attach (added);
			if (activeInHierarchy) {
				EngineLoop.awake_and_enable (added);
			}
			return added;
		}

		/// <summary>
		/// The stub only compares whole names, while Unity also follows a path such as "a/b" down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return EngineLoop.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return EngineLoop.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return EngineLoop.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray (); }

		public void SendMessage (string method_name) { SendMessage (method_name, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method_name, object value) { SendMessage (method_name, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method_name, SendMessageOptions options) { SendMessage (method_name, null, options); }

		/// <summary>
		/// Calls the method of that name on every script of this object that has one, with no
		/// parameter or with value. An inactive object receives nothing.
		/// </summary>
		public void SendMessage (string method_name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
					received |= EngineLoop.call (script, method_name, value, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("SendMessage " + method_name + " has no receiver! (object " + name + ")");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public bool CompareTag (string tag) { return owner.tag == tag; }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public void SendMessage (string method_name) { owner.SendMessage (method_name); }
		public void SendMessage (string method_name, object value) { owner.SendMessage (method_name, value); }
		public void SendMessage (string method_name, SendMessageOptions options) { owner.SendMessage (method_name, options); }
		public void SendMessage (string method_name, object value, SendMessageOptions options) { owner.SendMessage (method_name, value, options); }

		/// <summary>Deep copy of engine-held state after Instantiate copied the fields.</summary>
		internal virtual void after_clone () { }

		/// <summary>Per-frame work of an engine component (an agent's move).</summary>
		internal virtual void tick () { }
	}

	public class Behaviour : Component
	{
		internal bool is_enabled = true;

		public bool enabled {
			get { return is_enabled; }
			set {
				if (is_enabled == value) {
					return;
				}
				is_enabled = value;
				if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy) {
					EngineLoop.call (script, value ? "OnEnable" : "OnDisable", null, false);
				}
			}
		}

		public bool isActiveAndEnabled { get { return is_enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) { return EngineLoop.start_coroutine (this, routine, null); }

		public Coroutine StartCoroutine (string method_name)
		{
			MethodInfo m = EngineLoop.find_method (GetType (), method_name);
			return EngineLoop.start_coroutine (this, (IEnumerator)m.Invoke (this, null), method_name);
		}

		public void StopCoroutine (string method_name) { EngineLoop.coroutines.RemoveAll (c => c.owner == this && c.method_name == method_name); }

		public void StopAllCoroutines () { EngineLoop.coroutines.RemoveAll (c => c.owner == this); }

		public void Invoke (string method_name, float time) { EngineLoop.invokes.Add (new EngineLoop.Invocation { owner = this, method_name = method_name, at = Time.time + time }); }
	}

	public class Transform : Component
	{
		Vector3 world_position;
		Transform parent_transform;
		internal List<Transform> children = new List<Transform> ();
		/// <summary>
		/// Rotation and localScale are plain fields in this stub: setting them neither turns nor
		/// moves the children, while in Unity a child turns with its parent and its world position
		/// follows the parent's scale.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Moving a transform carries its children by the same offset.</summary>
		public Vector3 position {
			get { return world_position; }
			set {
				Vector3 offset = value - world_position;
				foreach (Transform t in hierarchy (true)) {
					t.world_position += offset;
				}
			}
		}

		public Transform parent {
			get { return parent_transform; }
			set {
				bool was = gameObject.activeInHierarchy;
				if (parent_transform != null) {
					parent_transform.children.Remove (this);
				}
				parent_transform = value;
				if (value != null) {
					value.children.Add (this);
				}
				if (was != gameObject.activeInHierarchy) {
					EngineLoop.activation_changed (gameObject, !was);
				}
			}
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 point)
		{
			if (point - position != Vector3.zero) {
				rotation = Quaternion.LookRotation (point - position);
			}
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse (rotation) * direction; }

		/// <summary>This transform and its descendants, depth first; inactive ones only when asked.</summary>
		internal IEnumerable<Transform> hierarchy (bool include_inactive)
		{
			if (!include_inactive && !gameObject.activeInHierarchy) {
				yield break;
			}
			yield return this;
			foreach (Transform child in children.ToList ()) {
				foreach (Transform t in child.hierarchy (include_inactive)) {
					yield return t;
				}
			}
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class Header : Attribute { public Header (string header) { } }

	public class Range : Attribute { public Range (float min, float max) { } }

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method_name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waiting_for;
		internal float resume_at;
		internal int stepped_frame;
		internal bool done;
	}
}
