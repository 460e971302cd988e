// The player's hand: one typed command a line, carried out on the engine stand-in.
using System;
using System.IO;
using System.Reflection;
using StandIn;

public static class Commands
{
	public const string Help = "tap NAME | press Type.Method [arg] | wait SECONDS | tilt X | pause | resume | load SCENE | prefs | quit";

	public static Type GameType(string name)
	{
		return typeof(GameManager).Assembly.GetType(name);
	}

	// Carries out one command; false when the program should end.
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "tap": Engine.Tap(arg); break;
				case "press": Press(arg); break;
				case "wait": Engine.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "tilt": Engine.Tilt(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); Engine.Frame(); break;
				case "pause": Engine.Pause(true); Engine.Frame(); break;
				case "resume": Engine.Pause(false); Engine.Frame(); break;
				case "load": Engine.Load(arg); break;
				case "prefs": Prefs(); break;
				case "quit": return false;
				default: Engine.Print("unknown command: " + words[0] + " (" + Help + ")"); break;
			}
		}
		catch (FormatException)
		{
			Engine.Print("not a number: " + arg);
		}
		return true;
	}

	// A UI button or a tween's finished event: calls a public method on the scene's component of that type.
	static void Press(string arg)
	{
		string[] parts = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		int dot = parts.Length > 0 ? parts[0].LastIndexOf('.') : -1;
		Type type = dot > 0 ? GameType(parts[0].Substring(0, dot)) : null;
		if (type == null)
		{
			Engine.Print("unknown type: " + (dot > 0 ? parts[0].Substring(0, dot) : arg));
			return;
		}
		string name = parts[0].Substring(dot + 1);
		MethodInfo method = Array.Find(type.GetMethods(BindingFlags.Public | BindingFlags.Instance),
			m => m.Name == name && m.GetParameters().Length == (parts.Length > 1 ? 1 : 0));
		if (method == null)
		{
			Engine.Print("unknown method: " + parts[0]);
			return;
		}
		object[] args;
		try
		{
			args = parts.Length > 1
				? new[] { Convert.ChangeType(parts[1], method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }
				: new object[0];
		}
		catch (Exception e) when (e is InvalidCastException || e is OverflowException)
		{
			Engine.Print("can't pass " + parts[1] + " to " + parts[0]);
			return;
		}
		UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type);
		if (Engine.Unstarted(target))
			Engine.Frame();	// not started yet (e.g. made at this press): its Start runs before any of its buttons can be pressed
		try
		{
			method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			UnityEngine.Debug.LogException(e.InnerException);
		}
		Engine.Frame();
	}

	static void Prefs()
	{
		if (Engine.PrefsFile != null && File.Exists(Engine.PrefsFile))
			foreach (string line in File.ReadAllLines(Engine.PrefsFile))
				Engine.Print("[prefs] " + line);
	}
}
