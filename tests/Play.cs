using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's host as a user would: each test is a fresh start of the game, with a data
/// folder of its own and the game's statics as a new process has them.
/// </summary>
static class Play
{
	public static StringWriter Log;

	// The game's static fields as a new process has them, read before any test has run.
	static readonly Dictionary<FieldInfo, object> Statics = typeof(HomeScript).Assembly.GetTypes()
		.Concat(new[] { typeof(Ads_Script), typeof(GoogleMobileAdsDemoScript) })
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
		.ToDictionary(f => f, f => f.GetValue(null));

	/// <summary>Starts the scene; prefs are stored lines (key=value) the player finds at start.</summary>
	public static void Start(string scene = "HomeScene", string prefs = null, string packages = null, bool sameData = false)
	{
		if (!sameData)
		{
			string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			if (prefs != null) File.WriteAllText(Path.Combine(data, "prefs.txt"), prefs.Replace(' ', '\n'));
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
			foreach (var initial in Statics) initial.Key.SetValue(null, initial.Value);
		}
		Environment.SetEnvironmentVariable("GAME_INSTALLED_PACKAGES", packages);
		Environment.SetEnvironmentVariable("GAME_REWARDED_VIDEO", null);
		Log = new StringWriter();
		Console.SetError(Log);
		UnityEngine.Random.InitState(1);
		Host.Start(scene);
	}

	/// <summary>The player quits (saving PlayerPrefs) and starts again on the same data.</summary>
	public static void Restart(string scene = "HomeScene")
	{
		Engine.Quit();
		Start(scene, sameData: true);
	}

	/// <summary>Runs the commands and returns what the game printed; no script may have thrown.</summary>
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Host.Execute(line);
		}
		finally
		{
			Console.SetOut(old);
		}
		Assert.Empty(Engine.Exceptions);
		return output.ToString();
	}

	public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

	public static bool Shown(string path) { return Host.Find(path).activeInHierarchy; }

	/// <summary>From the menu into a match: SingleMode with characters 0 and the CPU's, or VSMode with 0 and 1; arena 0.</summary>
	public static void ToMatch(bool single, string packages = null)
	{
		Start(packages: packages);
		if (single) Run("click HomeScript playButton", "click HomeScript SingleMode", "click HomeScript singleModeSelection");
		else Run("click HomeScript playButton", "click HomeScript VsMode", "click HomeScript doubleModeSecletion 0", "swipe RightPicker 1", "click HomeScript doubleModeSecletion 1");
		Run("click HomeScript onModeScene", "wait 0.1");
	}

	/// <summary>The robot is turned over and lands on both hands: the round ends.</summary>
	public static string Fall(string robot)
	{
		return Run("turn " + robot + " 180 0 0", "wait 0.05", "touch " + robot + "/RightHand Ground", "touch " + robot + "/LeftHand Ground", "wait 0.05");
	}
}
