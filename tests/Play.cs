// Test helper: a fresh world with the program's scenes, driven by the program's own commands.
using StandIn;
using UnityEngine;

public static class Play
{
	// Starts SCENE in a new world, with the given PlayerPrefs strings set first.
	public static void Start(string scene, params string[] prefs)
	{
		Engine.Reset();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
			PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		Scenes.Register();
		Engine.Load(scene);
	}

	// Runs the program's commands, one a string.
	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run(command);
	}

	// True when the log has a line containing TEXT.
	public static bool Logged(string text)
	{
		return Engine.Log.Exists(line => line.Contains(text));
	}
}
