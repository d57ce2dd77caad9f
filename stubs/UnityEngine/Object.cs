// Stand-in for the Unity engine (not Unity's code): objects, GameObjects, components and transforms,
// with the lifecycle that the scripts rely on. Written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>
		/// Any value is accepted here; Unity reports an error for layers outside 0 to 31.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string can be assigned here, whereas Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b) Engine.behaviours.Add(b);
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInParent<T>() where T : class
		{
			// Inactive objects are searched and returned here too, while Unity by default returns
			// only components on active objects.
			for (Transform t = transform; !(t is null); t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		// "a/b" searches from any root, "/a/b" from the roots only; the object found must be active.
		public static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || go.name != parts[0] || (rooted && !(go.transform.parent is null))) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && !(t is null); i++) t = t.FindChild(parts[i]);
				if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		/// <summary>
		/// An undefined tag simply gives false here; Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string value) { return gameObject.tag == value; }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal Component Clone() { Component c = (Component)MemberwiseClone(); c.Cloned(); return c; }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; Engine.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time)); }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		internal void SetParent(Transform value)
		{
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
			parentTransform = value;
			if (!(value is null)) value.children.Add(this);
		}

		public Vector3 position
		{
			// The parents' localScale is never applied, so unlike in Unity a scaled parent does
			// not stretch or shrink its children's world positions.
			get { return parentTransform is null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value, Vector3.up); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { forward = target.position - position; }
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
		public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis); }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class HideInInspector : Attribute { }

	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
