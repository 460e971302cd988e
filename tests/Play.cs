// Test helper: a fresh world with the program's scenes, driven by the program's own commands.
using StandIn;
using UnityEngine;
using Xunit;

public static class Play
{
	// Starts SCENE in a new world, with the given PlayerPrefs strings set first.
	public static void Start(string scene, params string[] prefs)
	{
		Start(scene, null, prefs);
	}

	// The same, where BUILD (when given) makes what SCENE holds, as a scene file would.
	public static void Start(string scene, System.Action build, params string[] prefs)
	{
		Engine.Reset();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
			PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		Scenes.Register();
		if (build != null)
			Engine.RegisterScene(scene, build);
		Engine.Load(scene);
	}

	// Runs the program's commands, one a string; "tap X*3" is the command three times.
	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			string[] part = command.Split('*');
			for (int i = 0; i < (part.Length > 1 ? int.Parse(part[1]) : 1); i++)
				Commands.Run(part[0]);
		}
	}

	// Stage N's own clear sequence has started (its btn_imp: in a blank scene a bare Clear_Btn tap would save too);
	// then the clear button saves the clear.
	public static void TapClear(int n)
	{
		Assert.True(Logged("play btn_imp"));
		Do("tap Clear_Btn", "wait 6");
		Saved(n);
	}

	// Stage N's clear is saved.
	public static void Saved(int n)
	{
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage" + n));
		Assert.Equal(n, PlayerPrefs.GetInt("StageNo" + n));
		Assert.Equal(n, PlayerPrefs.GetInt("MyScore"));
	}

	// How many log lines are exactly LINE.
	public static int Count(string line)
	{
		return Engine.Log.FindAll(l => l == line).Count;
	}

	// True when the log has a line containing TEXT.
	public static bool Logged(string text)
	{
		return Engine.Log.Exists(line => line.Contains(text));
	}
}
