// The scenes of the game as the engine would load them: each is a root object "Manager" holding the scene's manager.
// Scene files are not written (blank scenes); the engine stand-in supplies what the scripts look up.
using StandIn;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Add("Loading", "Loading");
		Add("Title", "TitleManager");
		Add("Opening", "OpeningManager");
		Add("StageSelect", "StageSelect");
		for (int i = 1; i <= 25; i++)
			Add("st" + i.ToString("d2"), "ManagerSt" + i.ToString("d2"));
		Add("Interlude", "InterludeManager");
		Add("Ending", "EndingManager");
		Add("Result", "ResultManager");
	}

	static void Add(string scene, string manager)
	{
		System.Type type = Commands.GameType(manager);
		Engine.RegisterScene(scene, () => new GameObject("Manager").AddComponent(type));
	}
}
