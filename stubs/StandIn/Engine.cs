// Stand-in for the engine's host side (the contract in the brief): the host registers and loads scenes, runs frames,
// taps objects, sets touches and tilt, pauses, and reads the printed log. Device is the stand-in phone.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static System.Action<string> Output = System.Console.WriteLine;
		public static readonly List<string> Log = new List<string>();
		public static List<Touch> Touches = new List<Touch>();
		public static string ServerUrl = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";

		static string prefsFile;
		internal static int World;	// counts Reset(): stand-ins holding static state start afresh in a new world

		// PlayerPrefs are loaded from this file when it is set, and saved to it after each Set.
		public static string PrefsFile
		{
			get { return prefsFile; }
			set { prefsFile = value; if(value != null) PlayerPrefs.Load(value); }
		}

		public static void Print(string line)
		{
			Log.Add(line);
			if(Output != null) Output(line);
		}

		public static void RegisterScene(string name, System.Action build) { Runtime.scenes[name] = build; }

		// Application.LoadLevel, then the frame's end at once: the scene is built (Awake has run); Start comes with the next Frame().
		public static void Load(string name)
		{
			Application.LoadLevel(name);
			Runtime.EndOfFrame();
		}

		public static void Frame() { RunFrame(false, null); }

		public static void Wait(float seconds)
		{
			float end = Runtime.time + seconds;
			do Frame(); while(Runtime.time < end - 1e-4f);
		}

		// One frame with that object under the pointer (GameObject.Find: a placeholder is made if no object has the name).
		public static void Tap(string name) { RunFrame(true, GameObject.Find(name)); }

		public static void Tilt(float x) { Input.tilt = new Vector3(x, 0f, 0f); }

		public static void Pause(bool paused)
		{
			foreach(MonoBehaviour mb in Runtime.behaviours.ToArray())
			{
				if(Live(mb)) Runtime.Send(mb, "OnApplicationPause", new object[] { paused });
			}
		}

		public static void Reset()
		{
			foreach(GameObject go in Runtime.objects.ToArray()) if(go.transform.parent == null) Runtime.DestroyNow(go);
			Runtime.objects.Clear();
			Runtime.behaviours.Clear();
			Runtime.coroutines.Clear();
			Runtime.invokes.Clear();
			Runtime.destroys.Clear();
			Runtime.pendingLevel = null;
			Runtime.levelName = "";
			Runtime.frame = 0;
			Runtime.time = 0f;
			Resources.prefabs.Clear();
			WWW.pending.Clear();
			prefsFile = null;
			PlayerPrefs.values.Clear();
			Input.down = false;
			Input.pointer = null;
			Input.tilt = Vector3.zero;
			Physics.hit = null;
			Touches = new List<Touch>();
			UnityEngine.Random.generator = new System.Random(1);
			Log.Clear();
			World++;
		}

		// True for a live behaviour whose Start has not run yet (it runs with the next Frame()).
		public static bool Unstarted(Object o) { MonoBehaviour mb = o as MonoBehaviour; return mb != null && !mb.started && Live(mb) && mb.enabled; }

		static bool Live(MonoBehaviour mb) { return !mb.isDestroyed && mb.awoken && mb.gameObject.activeInHierarchy; }

		// Start (for behaviours live before this frame), the tap, Update, animations, coroutines, Invokes, the frame's end.
		static void RunFrame(bool tap, GameObject tapped)
		{
			Runtime.DestroyDue();
			WWW.FinishAll();
			Runtime.frame++;
			Runtime.time = (float)(Runtime.frame * (double)FrameTime);
			foreach(MonoBehaviour mb in Runtime.behaviours.ToArray())
			{
				if(!Unstarted(mb) || mb.addedFrame >= Runtime.frame) continue;
				mb.started = true;
				Runtime.Send(mb, "Start", null);
			}
			if(tap)
			{
				Input.down = true;
				Input.pointer = tapped != null ? Camera.ToScreen(tapped.transform.position) : (Vector3?)null;
				if(tapped != null && tapped.activeInHierarchy && Hittable(tapped))
				{
					Physics.hit = tapped.transform;
					foreach(string message in new[] { "OnMouseDown", "OnMouseOver" })
					{
						foreach(Component c in tapped.components.ToArray())
						{
							if(c is MonoBehaviour && !c.isDestroyed) Runtime.Send((MonoBehaviour)c, message, null);
						}
					}
				}
			}
			foreach(MonoBehaviour mb in Runtime.behaviours.ToArray())
			{
				if(mb.started && Live(mb) && mb.enabled) Runtime.Send(mb, "Update", null);
			}
			foreach(GameObject go in Runtime.objects.ToArray())
			{
				if(!go.activeInHierarchy) continue;
				foreach(Component c in go.components.ToArray())
				{
					Animation anim = c as Animation;
					if(anim != null && anim.enabled) anim.Advance(FrameTime);
				}
			}
			Runtime.ResumeCoroutines();
			Runtime.RunInvokes();
			Runtime.EndOfFrame();
			Input.down = false;
			Physics.hit = null;
		}

		// Hit when one of its colliders (Collider or Collider2D) is enabled; a placeholder supplies an enabled one.
		static bool Hittable(GameObject go)
		{
			bool any = false;
			foreach(Component c in go.components)
			{
				if(c.isDestroyed) continue;
				if(c is Collider) { any = true; if(((Collider)c).enabled) return true; }
				if(c is Collider2D) { any = true; if(((Collider2D)c).enabled) return true; }
			}
			return !any && go.placeholder && go.collider != null;
		}
	}

	// The stand-in phone whose display DeviceInfo and Screen read.
	public static class Device
	{
		public static int widthPixels = 1080;
		public static int heightPixels = 1920;
		public static int densityDpi = 480;
		public static float xdpi = 480f;
		public static float ydpi = 480f;
	}
}
