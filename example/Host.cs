using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The host's part of the player: starts a scene, passes a user's commands in and runs the frames,
/// 60 a second.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 60;
	static bool registered;

	/// <summary>A fresh start of the player on the named scene, with its first frame run.</summary>
	public static void Start(string scene)
	{
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
		Engine.Reset();
		Engine.LoadScene(scene);
		Engine.Frame(FrameTime);
	}

	/// <summary>Carries out one command line; false once the game has quit.</summary>
	public static bool Execute(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "click": Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
				case "swipe": Find(w[1]).GetComponent<HorizontalScrollSnap>()._currentPage = int.Parse(w[2]); break;
				case "press": Input.SetKey(Input.Key(string.Join(" ", w.Skip(1))), true); break;
				case "release": Input.SetKey(Input.Key(string.Join(" ", w.Skip(1))), false); break;
				case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
				case "touch": Engine.Contact(Find(w[1]), Find(w[2]), true); break;
				case "part": Engine.Contact(Find(w[1]), Find(w[2]), false); break;
				case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
				case "turn": Find(w[1]).transform.eulerAngles = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
				case "wait":
					for (int i = 0; i < Math.Round(Number(w[1]) * 60) && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
					return !Engine.QuitRequested;
				case "show": Show(); return true;
				default: Console.WriteLine("unknown command: " + w[0]); return true;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot do '" + line + "': " + e.Message);
			return true;
		}
		Engine.Frame(FrameTime);
		return !Engine.QuitRequested;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>An object by name, or by Parent/Child path; active objects are found first.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject go = Engine.Objects.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault(o => o.name == names[0]);
		foreach (string child in names.Skip(1))
		{
			Transform t = go == null ? null : go.transform.Find(child);
			go = t == null ? null : t.gameObject;
		}
		if (go == null) throw new ArgumentException("no object " + path);
		return go;
	}

	// A UI event: calls the method on the object's script that has it, and prints what it returns.
	static void Click(GameObject go, string method, string arg)
	{
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		int count = arg == null ? 0 : 1;
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods(all).FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= count && x.GetParameters().Length >= count);
			if (m == null) continue;
			// Parameters past the argument take their defaults.
			object[] args = m.GetParameters().Select((p, i) => i < count ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
			try
			{
				object result = m.Invoke(m.IsStatic ? null : c, args);
				if (m.ReturnType != typeof(void)) Console.WriteLine(method + " -> " + result);
			}
			catch (TargetInvocationException e)
			{
				Engine.Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
			return;
		}
		throw new MissingMethodException("no " + method + " on " + go.name);
	}

	/// <summary>
	/// Prints the scene's active objects as a tree, with each Text's text, an Image that is off or part
	/// filled, a moving body's velocity, a camera's place and turn, a turned hinge's angle and a playing
	/// sound; then the GUI labels drawn.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null)) Show(go, "");
		foreach (string label in Engine.Labels) Console.WriteLine("GUI \"" + label + "\"");
	}

	static void Show(GameObject go, string indent)
	{
		if (!go.activeSelf) return;
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		Rigidbody body = go.GetComponent<Rigidbody>();
		string line = indent + go.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null && !image.enabled ? " (off)" : "")
			+ (image != null && image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("F2") : "") + (body != null && body.velocity.magnitude > 0 ? " velocity " + body.velocity : "")
			+ (go.GetComponent<Camera>() != null ? " camera at " + go.transform.position + " turned " + go.transform.eulerAngles : "");
		foreach (HingeJoint joint in go.GetComponents<HingeJoint>().Where(j => j.angle != 0)) line += " hinge " + joint.angle.ToString("F1");
		foreach (AudioSource audio in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
			line += " playing " + audio.clip?.name + " volume " + audio.volume.ToString("F2") + (audio.loop ? " loop" : "") + (audio.mute ? " muted" : "");
		Console.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
