// Stand-in for the Unity engine (namespace UnityEngine): objects, components and the frame loop that
// Unity runs for scripts. Only what the game's scripts and its host call; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Carried out at the end of the frame, as Unity does.
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }

		// Clones a GameObject with its children and components; Awake and OnEnable run once the clone is whole.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub, unlike Unity, which also clones a
			// component's object.
			GameObject clone = ((GameObject)original).Clone (null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.eulerAngles = rotation.eulerAngles;
			Engine.Enable (clone, true);
			return clone;
		}

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Engine.Live ().SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, asset;
		// A prefab held by Resources, and all below it: outside the scene, never updated or found.
		internal bool IsAsset { get { return asset || (transform.parent != null && transform.parent.gameObject.IsAsset); } }
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !IsAsset) Engine.Enable (this, value);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy && !IsAsset && component is MonoBehaviour behaviour) Engine.Awaken (behaviour, true);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		// Reaches every script on the object, private methods too, as Unity's does.
		public void SendMessage (string methodName, object value = null)
		{
			// A message that no script receives passes silently here, while Unity logs an error by
			// default.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (behaviour, methodName, value);
		}

		// Finds an active scene object by name, or by the end of its path such as "_Player1/_Player1Char".
		public static GameObject Find (string path)
		{
			string[] names = path.Trim ('/').Split ('/');
			foreach (GameObject go in Engine.Live ()) {
				Transform t = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && t.name == names [i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (name) { active = active };
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components.Skip (1)) copy.components.Add (c.CloneTo (copy));
			foreach (Transform child in transform.children) child.gameObject.Clone (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal virtual Component CloneTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public static void print (object message) { Debug.Log (message); }

		internal override Component CloneTo (GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneTo (owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1), eulerAngles;

		public Vector3 position {
			// Parents add only their position here, unlike Unity, which also applies their
			// rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent { get { return parentTransform; } }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			if (worldPositionStays) position = world;
		}

		public Transform FindChild (string path)
		{
			Transform t = this;
			foreach (string childName in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == childName);
				if (t == null) return null;
			}
			return t;
		}
	}

	/// <summary>The frame loop, as Unity runs scripts; the host calls Frame.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		public static readonly List<Exception> exceptions = new List<Exception> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static float fixedTime;

		// A new scene: no objects, time at zero, nothing pressed.
		public static void Reset ()
		{
			objects.Clear (); destroyQueue.Clear (); exceptions.Clear ();
			Time.time = Time.deltaTime = fixedTime = 0; Time.timeScale = 1;
			Input.fire1 = false; Input.EndFrame ();
			Physics.overlaps.Clear ();
		}

		internal static IEnumerable<GameObject> Live () { return objects.Where (go => !go.IsAsset && go.activeInHierarchy).ToList (); }

		static IEnumerable<MonoBehaviour> Behaviours () { return Live ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList (); }

		static bool IsLive (MonoBehaviour b) { return !b.gameObject.IsAsset && b.gameObject.components.Contains (b) && b.gameObject.activeInHierarchy; }

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ()) Run (b, "Start");
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				foreach (MonoBehaviour b in Behaviours ()) Run (b, "FixedUpdate");
				Physics.Step (Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour b in Behaviours ()) Run (b, "Update");
			// Runs once per frame here, while Unity calls OnGUI once per GUI event.
			foreach (MonoBehaviour b in Behaviours ()) Run (b, "OnGUI");
			Input.EndFrame ();
			foreach (Object obj in destroyQueue.Distinct ().ToList ()) {
				if (obj is GameObject go) Remove (go);
				else if (obj is Component c) c.gameObject.components.Remove (c);
			}
			destroyQueue.Clear ();
		}

		/// <summary>
		/// Removed without OnDisable or OnDestroy, which Unity would call.
		/// </summary>
		static void Remove (GameObject go)
		{
			objects.Remove (go);
			go.transform.SetParent (null, false);
			foreach (Transform child in go.transform.children.ToList ()) Remove (child.gameObject);
		}

		// Start runs once, before the script's first Update, FixedUpdate or trigger.
		internal static void Run (MonoBehaviour b, string methodName, object value = null)
		{
			if (!IsLive (b)) return;
			if (!b.started) { b.started = true; Call (b, "Start"); }
			if (methodName != "Start") Call (b, methodName, value);
		}

		internal static void Awaken (MonoBehaviour b, bool enable)
		{
			if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			Call (b, enable ? "OnEnable" : "OnDisable");
		}

		// Awake and OnEnable (or OnDisable) for every script whose object turns active (or inactive) with go.
		internal static void Enable (GameObject go, bool enable)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ()) {
				if (enable || b.awoken) Awaken (b, enable);
			}
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.active) Enable (child.gameObject, enable);
		}

		internal static void Call (MonoBehaviour b, string methodName, object value = null)
		{
			Type type = b.GetType ();
			if (!methods.TryGetValue ((type, methodName), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length <= 1);
				methods [(type, methodName)] = method;
			}
			if (method == null) return;
			try {
				method.Invoke (b, method.GetParameters ().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				exceptions.Add (e.InnerException);
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}
}
