// The host's part: plays a scene of the game through the engine stand-in and prints what happens.
// Usage: Player [--seconds N] [Script[#tag] ...]   (no script: the start scene, Splash)
// PlayerPrefs are kept in the file PlayerPrefs.DefaultFile() names (PLAYERPREFS overrides it).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Player
{
	static int Main(string[] args)
	{
		float seconds = 10;
		var scripts = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length) seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
			else scripts.Add(args[i]);
		}
		if (scripts.Count == 0) scripts.Add("Splash");

		Host.Reset(PlayerPrefs.DefaultFile());
		Host.SceneLoaded = scene => Console.WriteLine("scene: " + scene);
		var game = typeof(Splash).Assembly;
		Application.StartScene(scripts[0].Split('#')[0]);
		foreach (string s in scripts)
		{
			string[] parts = s.Split('#');
			Type type = game.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
			if (type == null) { Console.Error.WriteLine("no script named " + parts[0]); return 2; }
			Host.Spawn(type, parts.Length > 1 ? parts[1] : null);
		}
		Host.Step(seconds);
		PlayerPrefs.Save();
		return 0;
	}
}
