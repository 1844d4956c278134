// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): no engine, only what the game's scripts call, run by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a GameObject can be cloned here: a Component fails the cast with
		/// InvalidCastException, while Unity clones the component's whole object and returns the
		/// copy's component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original, null); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>
		/// A Component here fails the cast to GameObject, while Unity accepts one and keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		/// <summary>
		/// Gives just the name, where Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene, kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (!activeInHierarchy) return found.ToArray();
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		// Calls the method, private too, on every script of this object and of each parent.
		public void SendMessageUpwards(string methodName)
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components.ToArray())
					Engine.Call(c, methodName);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// A plain flag: changing it calls no OnEnable or OnDisable, which Unity does call on a
		/// MonoBehaviour.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, time = Time.time + time, order = Engine.order++ }); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(c)) Engine.coroutines.Add(c);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the local pose (as SetParent(p, false) does in Unity).
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches only the direct children's names; a path such as "a/b", which Unity's Find
		/// follows down the hierarchy, finds nothing.
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
