// Stand-in for Unity's assets and built-in components: AudioClip, Material, ScriptableObject, Resources, Animation and
// AnimationState, Renderer, Collider, Collider2D, BoxCollider2D, ParticleSystem, AudioSource; and the script attributes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object {}

	// Nothing is drawn, so a texture offset shows nowhere.
	public class Material : Object
	{
		public void SetTextureOffset(string propertyName, Vector2 offset) {}
	}

	public class ScriptableObject : Object {}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// A placeholder prefab named after the last part of the path: outside the scene, it supplies components on demand.
		public static Object Load(string path)
		{
			GameObject prefab;
			if(!prefabs.TryGetValue(path, out prefab) || Object.Dead(prefab))
			{
				prefab = prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
				prefab.placeholder = true;
			}
			return prefab;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// Named clips, made on demand (1 s long); Play starts one and stops the others, time runs while it plays.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if(!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play(string animation)
		{
			AnimationState played = this[animation];
			foreach(AnimationState s in states.Values) if(s != played) s.Stop();
			played.playing = true;
			return true;
		}

		public void Stop(string name) { this[name].Stop(); }

		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.playing; }

		internal void Advance(float dt) { foreach(AnimationState s in states.Values) s.Advance(dt); }

		internal override void Copied()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach(KeyValuePair<string, AnimationState> s in states) copies[s.Key] = s.Value.Copy();
			states = copies;
		}
	}

	public class AnimationState
	{
		internal bool playing;

		internal AnimationState() { speed = 1f; }

		public float speed { get; set; }
		public float time { get; set; }
		public float length { get { return 1f; } }

		internal void Stop() { playing = false; time = 0f; }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		// Forwards it stops at its end, backwards (speed < 0) at 0; either way it is rewound to 0.
		internal void Advance(float dt)
		{
			if(!playing) return;
			time += speed * dt;
			if(time >= length || time <= 0f && speed < 0f) Stop();
		}
	}

	public class Renderer : Component
	{
		Material shared;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material
		{
			get { return shared ?? (shared = new Material { name = gameObject.name }); }
		}
		// Centred on the object, as big as its scale.
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }

		internal override void Copied() { shared = null; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collider2D : Behaviour {}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startLifetime { get { return 5f; } }
		public void Play() {}
	}

	// Prints what a player would hear: `[audio] source play <clip>`.
	public class AudioSource : Behaviour
	{
		bool playing;

		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; Say("play"); }
		public void Stop() { if(playing) Say("stop"); playing = false; }
		public void Pause() { if(playing) Say("pause"); playing = false; }

		void Say(string act) { StandIn.Engine.Print("[audio] source " + act + " " + (clip != null ? clip.name : "(no clip)")); }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute {}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		internal readonly System.Type type;

		public RequireComponent(System.Type requiredComponent) { type = requiredComponent; }
	}

	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : System.Attribute
	{
		protected PropertyAttribute() {}
	}
}
