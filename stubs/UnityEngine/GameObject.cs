// Stand-in for Unity's GameObject, Component and Behaviour: active flags, components (added with Awake, supplied on
// demand by placeholders), the Unity-4 shortcut properties, SendMessage and the static finds.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool placeholder;	// made by the engine (rule 1): supplies any component asked of it
		internal bool inScene;		// false for Resources prefabs: not found, no lifecycle
		internal bool keep;			// DontDestroyOnLoad

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			components.Add(new Transform { go = this });
			if(inScene) Runtime.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { Transform p = transform.parentT; return active && (p == null || p.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if(isDestroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if(was && !activeInHierarchy) Runtime.Deactivated(this);
			else if(!was && activeInHierarchy) Runtime.Activated(this);
		}

		/// <summary>
		/// A placeholder adds and returns any missing non-abstract component, while Unity gives
		/// null when the component is absent.
		/// </summary>
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T), placeholder); }

		internal Component GetComponent(System.Type type, bool supply)
		{
			foreach(Component c in components) if(!c.isDestroyed && type.IsInstanceOfType(c)) return c;
			return supply && !type.IsAbstract && !isDestroyed ? AddComponent(type) : null;
		}

		// This object's or an active child's (depth first); a placeholder supplies one to itself.
		public T GetComponentInChildren<T>() where T : Component
		{
			Component c = InChildren(typeof(T));
			return (T)(c ?? (placeholder && !typeof(T).IsAbstract ? AddComponent(typeof(T)) : null));
		}

		Component InChildren(System.Type type)
		{
			if(!activeInHierarchy) return null;
			Component c = GetComponent(type, false);
			foreach(Transform child in transform.children)
			{
				if(c != null) break;
				c = child.gameObject.InChildren(type);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Registers the component, fills its serialized fields (rule 3), adds required components, then Awake on an active object.
		public Component AddComponent(System.Type componentType)
		{
			if(isDestroyed || componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType) || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent failed: can't add a " + componentType.Name + " to " + name);
				return null;
			}
			Component c = (Component)System.Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null) Runtime.behaviours.Add(mb);
			Runtime.Fill(c);
			foreach(RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if(!r.type.IsAbstract && GetComponent(r.type, false) == null) AddComponent(r.type);
			}
			if(mb != null && inScene && activeInHierarchy) Runtime.Awake(mb);
			return c;
		}

		public void SendMessage(string methodName) { Message(methodName, null); }
		public void SendMessage(string methodName, object value) { Message(methodName, new object[] { value }); }

		void Message(string methodName, object[] args)
		{
			bool received = false;
			if(activeInHierarchy)
			{
				foreach(Component c in components.ToArray())
				{
					if(c is MonoBehaviour && !c.isDestroyed) received |= Runtime.Send((MonoBehaviour)c, methodName, args);
				}
			}
			if(!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// On a placeholder these shortcuts add the component they ask for, so they never give null
		/// there, unlike Unity.
		/// </summary>
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name) { return Runtime.Find(name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Runtime.FindWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Collider collider { get { return go.collider; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		// Called on a copy made by Instantiate, to unshare state the copy must own.
		internal virtual void Copied() {}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
