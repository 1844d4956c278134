// Stand-in for the Unity player's services (Application, Input, PlayerPrefs, WWW, Network,
// SystemInfo) and its assets (Renderer, Material, Texture, Sprite, AudioClip, AudioSource,
// Animator): no renderer and no audio output; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		// Settings: where the player keeps its files, and the app's bundle identifier.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "sumo-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string bundleIdentifier { get { return Environment.GetEnvironmentVariable("GAME_BUNDLE_ID") ?? "com.example.sumo"; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void Quit() { Engine.QuitRequested = true; }

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng); }
	}

	public enum KeyCode
	{
		/// <summary>
		/// Members are numbered in order from 0, not with Unity's values (Space is 32 in Unity), so
		/// integer casts of key codes differ.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "no touches on this device"); }

		/// <summary>A KeyCode name, or "mouse 0" to "mouse 2".</summary>
		public static KeyCode Key(string name)
		{
			// Other names must match a KeyCode member, ignoring case, so "space" works, but
			// Unity's "up" for the up arrow makes Enum.Parse throw ArgumentException.
			if (name.StartsWith("mouse ")) return KeyCode.Mouse0 + int.Parse(name.Substring(6));
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		/// <summary>The host presses (true) or releases a key.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		internal static void Load()
		{
			values = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int at = line.LastIndexOf('=');
				if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
			}
		}

		static Dictionary<string, int> Values { get { if (values == null) Load(); return values; } }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public class WWW
	{
		public bool isDone { get { return true; } }
		public byte[] bytes { get; private set; }
		public Texture2D texture { get { return new Texture2D { data = bytes }; } }

		public WWW(string url)
		{
			// The file is read at once, so isDone is always true; a missing file gives empty bytes
			// and no error, whereas Unity downloads in the background and reports failures.
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}
	}

	public static class Network
	{
		public static void Disconnect() { Debug.Log("Network: disconnected"); }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		// A 1x1 transparent PNG: the picture a player with no renderer takes.
		internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		internal byte[] data;
		public byte[] EncodeToPNG() { return data != null && data.Length > 0 ? data : BlankPng; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		// Each renderer has its own material, as reading .material gives in Unity.
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake, mute;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, while Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour { }
}
