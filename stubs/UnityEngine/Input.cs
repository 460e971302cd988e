// Stand-in for Unity's Input, Touch, Physics, Camera, Screen and Time, driven by the host (StandIn.Engine): a tap
// frame presses the mouse on one object, which the raycast hits; touches and tilt are set by the host.
namespace UnityEngine
{
	public static class Input
	{
		internal static bool down;				// true only during a tap frame
		internal static Vector3? pointer;		// where the last tap was
		internal static Vector3 tilt;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static Vector3 mousePosition
		{
			get { return pointer ?? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
		}
		public static int touchCount { get { return StandIn.Engine.Touches == null ? 0 : StandIn.Engine.Touches.Count; } }
		public static Touch GetTouch(int index) { return StandIn.Engine.Touches[index]; }
		public static Vector3 acceleration { get { return tilt; } }
	}

	public struct Touch
	{
		readonly TouchPhase touchPhase;
		readonly Vector2 touchPosition;

		public Touch(TouchPhase phase, Vector2 position) { touchPhase = phase; touchPosition = position; }

		public TouchPhase phase { get { return touchPhase; } }
		public Vector2 position { get { return touchPosition; } }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public static class Physics
	{
		internal static Transform hit;			// the tapped object, during a tap frame

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit(Object.Dead(hit) ? null : hit);
			return !Object.Dead(hit);
		}
	}

	// An orthographic camera looking at the screen centre: 100 pixels a world unit.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.camera : null; }
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), new Vector3(0f, 0f, 1f)); }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ToScreen(position); }

		internal static Vector3 ToScreen(Vector3 position)
		{
			return new Vector3(Screen.width / 2f + position.x * 100f, Screen.height / 2f + position.y * 100f, position.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return StandIn.Device.widthPixels; } }
		public static int height { get { return StandIn.Device.heightPixels; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return StandIn.Engine.FrameTime; } }
		public static float time { get { return Runtime.time; } }
	}
}
