using System;
using UnityEngine;

/// <summary>
/// Starts the game on the scene named on the command line (HomeScene by default) and reads the
/// user's commands from standard input until it ends or the game quits; PlayerPrefs are saved then.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "HomeScene");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Host.Execute(line)) break;
		}
		Engine.Quit();
		return 0;
	}
}
