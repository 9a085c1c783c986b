// Stand-in for the Unity engine (UnityEngine, 5.x era): objects, components and transforms with the
// members that the scripts in src/ call. No rendering, no physics simulation, no sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object target) {
			return target != null && !target.destroyed;
		}

		// Copies the object, its components and children under parent, keeping their local pose.
		public static Object Instantiate (Object original, Transform parent) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Copy (source, parent);
			if (copy.activeInHierarchy) {
				copy.Wake ();
			}
			return original is GameObject ? copy : (Object)copy.components[source.components.IndexOf ((Component)original)];
		}

		static GameObject Copy (GameObject source, Transform parent) {
			// The copy keeps the source's name; Unity's Instantiate adds "(Clone)" to it.
			GameObject copy = new GameObject (source.name) { tag = source.tag };
			copy.SetActive (false);
			copy.transform.SetParent (parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip (1)) {
				// A shallow copy: reference fields, lists included, still point at the original's
				// objects, while Unity copies serialized fields and redirects references within
				// the copied hierarchy to the copy.
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				clone.Cloned ();
				copy.components.Add (clone);
			}
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			copy.active = source.activeSelf;
			return copy;
		}

		// Marks the object's root to outlive Application.LoadLevel.
		public static void DontDestroyOnLoad (Object target) {
			Transform root = ((target as GameObject) ?? ((Component)target).gameObject).transform;
			while (root.parent != null) {
				root = root.parent;
			}
			root.gameObject.persistent = true;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool persistent;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			components.Add (new Transform { gameObject = this });
			all.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			if (activeInHierarchy) {
				Wake ();
			}
		}

		// Awake for components not yet woken, here and in active children.
		internal void Wake () {
			foreach (Component component in components.ToArray ()) {
				component.Wake ();
			}
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.active) {
					child.gameObject.Wake ();
				}
			}
		}

		/// <summary>
		/// Only an exact whole name matches here; Unity's GameObject.Find also takes a path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) {
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			return all.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy) {
				component.Wake ();
			}
			return component;
		}

		public void SendMessage (string methodName, object value = null) {
			if (!Receive (methodName, value)) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards (string methodName, object value = null) {
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) {
				received |= t.gameObject.Receive (methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		bool Receive (string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo method = behaviour.GetType ().GetMethod (methodName, Members);
				if (method != null && activeInHierarchy) {
					method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
					received = true;
				}
			}
			return received;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children) {
				if (found == null && child.gameObject.activeInHierarchy) {
					found = child.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		internal virtual void Wake () { }
		internal virtual void Cloned () { }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Only Awake is called on waking; neither this nor setting enabled calls OnEnable or
		/// OnDisable, which Unity calls on each activation and deactivation.
		/// </summary>
		internal override void Wake () {
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
		}

		internal override void Cloned () {
			awoken = started = false;
		}

		internal void Call (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, Members, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.Start (this, routine);
		}

		public Coroutine StartCoroutine (string methodName, object value) {
			return StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Members).Invoke (this, new[] { value }));
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	// Local pose is kept; world pose follows the parents' position and rotation (not their scale).
	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				SetParent (value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal void SetParent (Transform value) {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		/// <summary>
		/// Only a direct child with exactly that name; Unity's FindChild also follows a path such
		/// as "a/b".
		/// </summary>
		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}

		public void LookAt (Transform target) {
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0) {
				rotation = Quaternion.LookRotation (direction);
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}
}
