// Stand-in for Unity's UnityEngine.Object: names, Unity-null for destroyed objects, Destroy/Instantiate/DontDestroyOnLoad,
// FindObjectOfType; and the engine's registry of scene objects (Runtime), their destruction and copying.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool isDestroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.go != null ? c.go.name : "") : objectName; }
			set { Component c = this as Component; if(c != null) { if(c.go != null) c.go.name = value; } else objectName = value; }
		}

		internal Object CloneMembers() { return (Object)MemberwiseClone(); }
		internal static bool Dead(Object o) { return (object)o == null || o.isDestroyed; }

		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		/// <summary>
		/// Two distinct destroyed objects are unequal here, whereas Unity's Equals, like its ==,
		/// treats any two destroyed objects as equal.
		/// </summary>
		public override bool Equals(object other) { return other == null ? Dead(this) : ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the short type name, as in "Cube (GameObject)", where Unity prints the full one,
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if(!Dead(obj)) Runtime.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if(!Dead(go)) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if(Dead(original)) return null;
			GameObject go = original as GameObject;
			if(go != null) return Runtime.Clone(go);
			Component c = original as Component;
			if(c != null) return Runtime.Clone(c.gameObject).components[c.gameObject.components.IndexOf(c)];
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// The active object's component of that type; a placeholder carrying one when no object has one at all (rule 1).
		public static Object FindObjectOfType(System.Type type)
		{
			bool any = false;
			foreach(GameObject go in Runtime.objects.ToArray())
			{
				foreach(Component c in go.components)
				{
					if(c.isDestroyed || !type.IsInstanceOfType(c)) continue;
					if(go.activeInHierarchy) return c;
					any = true;
				}
			}
			if(any || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
			// Unity returns null in this case.
			return Runtime.Placeholder(type.Name, null).GetComponent(type, true);
		}
	}

	// The engine's world: every scene object, the behaviours in the order they were added, deferred destroys, time and scenes.
	internal static partial class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static int frame;
		internal static float time;
		internal static string levelName = "";
		internal static string pendingLevel;
		internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

		internal static void DestroyNow(Object o)
		{
			if(Object.Dead(o)) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if(go != null)
			{
				foreach(Component c in go.components.ToArray()) if(!(c is Transform)) DestroyComponent(c);
				foreach(Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.isDestroyed = true;
				go.transform.isDestroyed = true;
				objects.Remove(go);
				if(go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if(comp != null)
			{
				// A Transform is left alone without a word; Unity also keeps it but logs an error.
				if(!(comp is Transform)) { DestroyComponent(comp); comp.go.components.Remove(comp); }
			}
			else o.isDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null)
			{
				if(mb.awoken) Send(mb, "OnDestroy", null);
				StopCoroutines(mb, null, null);
				behaviours.Remove(mb);
			}
			c.isDestroyed = true;
		}

		// Deferred destroys that are due, then a pending scene load (the end of a frame).
		internal static void EndOfFrame()
		{
			DestroyDue();
			if(pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach(GameObject go in objects.ToArray()) if(go.transform.parentT == null && !go.keep) DestroyNow(go);
			levelName = level;
			StandIn.Engine.Print("[scene] " + level);
			try { scenes[level](); }
			catch(System.Exception e) { Debug.LogException(e); }
		}

		// Also run before a frame: what was destroyed between frames (by the host, or a scene's Awake) is gone before Start, as in Unity.
		internal static void DestroyDue()
		{
			foreach(KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if(d.Value > time + 1e-4f) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void RequestLoad(string name)
		{
			foreach(string level in scenes.Keys)
			{
				if(string.Equals(level, name, System.StringComparison.OrdinalIgnoreCase)) { pendingLevel = level; return; }
			}
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		// An active copy named "<name>(Clone)" with copies of the components and children; Awake runs once all exist.
		internal static GameObject Clone(GameObject original)
		{
			GameObject copy = Copy(original, null);
			copy.name = original.name + "(Clone)";
			// Always active, unlike Unity, where the clone of an inactive object stays inactive.
			copy.active = true;
			copy.transform.position = original.transform.position;
			Activated(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.placeholder = original.placeholder;
			copy.tag = original.tag;
			copy.active = original.active;
			Transform t = original.transform;
			copy.transform.parentT = parent;
			if(parent != null) parent.children.Add(copy.transform);
			copy.transform.localPosition = t.localPosition;
			copy.transform.localEulerAngles = t.localEulerAngles;
			copy.transform.localScale = t.localScale;
			foreach(Component c in original.components)
			{
				if(c is Transform || c.isDestroyed) continue;
				// A member-wise copy: fields that refer to objects inside the copied hierarchy
				// still point at the originals, and unserialized fields keep their values. Unity's
				// Instantiate instead remaps such references to the copies and leaves unserialized
				// fields as a new instance has them.
				Component cc = (Component)c.CloneMembers();
				cc.go = copy;
				cc.Copied();
				copy.components.Add(cc);
				if(cc is MonoBehaviour) behaviours.Add((MonoBehaviour)cc);
			}
			foreach(Transform child in t.children) Copy(child.gameObject, copy.transform);
			return copy;
		}

		// Awake for the behaviours of an object (and its children) that has become active in the scene.
		internal static void Activated(GameObject go)
		{
			if(!go.inScene || !go.activeInHierarchy) return;
			foreach(Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if(mb != null && !mb.awoken && !mb.isDestroyed) Awake(mb);
			}
			foreach(Transform child in go.transform.children.ToArray()) Activated(child.gameObject);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			mb.addedFrame = frame;
			Send(mb, "Awake", null);
		}

		// Coroutines stop when an object leaves the active hierarchy.
		internal static void Deactivated(GameObject go)
		{
			foreach(Component c in go.components) if(c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
			foreach(Transform child in go.transform.children) Deactivated(child.gameObject);
		}
	}
}
