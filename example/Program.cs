// The start: plays the game's scenes on the engine stand-in, reading the player's commands from standard input.
// Usage: dotnet run --project example [-- SCENE]   (Loading by default; progress is kept in player.prefs)
using System;
using StandIn;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.PrefsFile = "player.prefs";
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "Loading");
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line))
		{
		}
	}
}
