// Stand-in for the Unity player loop: one static world of objects, scenes loaded by the host's
// builders, the lifecycle in Unity's order, Invoke and coroutines on game time, and the contacts
// the host reports. Not part of Unity's API: this is what the host (example/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float time; public long order; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static long order;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Component> toAwake = new List<Component>();
		static int building, frame, pendingScene = -1;
		static float fixedTime;
		internal static int activeScene = -1;

		/// <summary>Exceptions thrown by the game's scripts; each is logged and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>The GUI labels drawn in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();
		/// <summary>Set by Application.Quit: the host ends.</summary>
		public static bool QuitRequested;

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }

		internal static void RequestScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else pendingScene = index;
		}

		internal static void RequestScene(int index) { RequestScene(SceneName(index)); }

		/// <summary>Destroys every object, clears time, input and pending calls, and reads PlayerPrefs again: a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Destroy(go);
			invokes.Clear(); coroutines.Clear(); ignored.Clear(); toAwake.Clear(); Exceptions.Clear(); Labels.Clear();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; fixedTime = 0; frame = 0;
			Input.Clear();
			activeScene = pendingScene = -1;
			QuitRequested = false;
			PlayerPrefs.Load();
			Social.SignOut();
		}

		/// <summary>Loads a scene at once (the player's first scene).</summary>
		public static void LoadScene(string name)
		{
			RequestScene(name);
			LoadPending();
		}

		static void LoadPending()
		{
			if (pendingScene < 0) return;
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) Destroy(go);
			activeScene = index;
			building++;
			try { scenes[index].build(); }
			finally { building--; }
			foreach (Component c in toAwake.ToArray()) Awaken(c);
			toAwake.Clear();
		}

		/// <summary>Saves PlayerPrefs, as the player does when it quits.</summary>
		public static void Quit() { PlayerPrefs.Save(); }

		/// <summary>A GameObject kept out of the scene, for Instantiate.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour) || c.awoken || c.destroyed || !c.gameObject.inScene) return;
			if (building > 0) { if (!toAwake.Contains(c)) toAwake.Add(c); return; }
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an exception is logged, not thrown.</summary>
		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed && b.enabled && go.activeInHierarchy) yield return b;
		}

		static void Each(string name) { foreach (MonoBehaviour b in Live()) if (b.started) Call(b, name); }

		/// <summary>Runs one frame of dt seconds of real time, scaled by Time.timeScale.</summary>
		public static void Frame(float dt)
		{
			frame++;
			foreach (MonoBehaviour b in Live())
			{
				if (b.started) continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			float frameTime = Time.time + dt * Time.timeScale;
			while (fixedTime + Time.fixedDeltaTime <= frameTime)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.time = fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (GameObject go in objects.ToArray())
					if (go.activeInHierarchy)
						foreach (HingeJoint joint in go.GetComponents<HingeJoint>())
							if (joint.useMotor) joint.angle += joint.motor.targetVelocity * Time.fixedDeltaTime;
			}
			Time.time = frameTime;
			Time.deltaTime = dt * Time.timeScale;
			Each("Update");
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).ThenBy(p => p.order).ToArray())
			{
				invokes.Remove(p);
				if (p.target != null) Call(p.target, p.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (frame >= c.resumeFrame && Time.time >= c.resumeTime && !Step(c)) coroutines.Remove(c);
			}
			Each("LateUpdate");
			Labels.Clear();
			Each("OnGUI");
			Input.EndFrame();
			LoadPending();
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Exceptions.Add(e); Debug.LogError(e); return false; }
			if (!more) return false;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeTime = wait != null ? Time.time + wait.seconds : 0;
			c.resumeFrame = frame + 1;
			return true;
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, f.GetValue(c));
				n.gameObject = copy;
				copy.components.Add(n);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			if (parent == null) AwakeTree(copy);
			return copy;
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null)) { ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>Physics reports a contact between two objects starting (enter) or ending.</summary>
		public static void Contact(GameObject a, GameObject b, bool enter)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca != null && cb != null && Physics.GetIgnoreCollision(ca, cb)) return;
			Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
			Vector3 relative = (ra != null ? ra.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero);
			string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
				foreach (MonoBehaviour m in self.GetComponents<MonoBehaviour>().Where(m => m.enabled && self.activeInHierarchy))
					Call(m, message, new Collision(other, relative));
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get { return Engine.SceneName(buildIndex); } }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.RequestScene(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
	}
}
