// Stand-in for what Unity's scene files would supply (DESIGN.md "Blank scenes"): finds by name/path/tag that make a
// placeholder where the scene has no such object (rule 1), and the filling of serialized fields on AddComponent (rule 3).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Runtime
	{
		const int ArrayLength = 25;	// the longest array the game indexes (StageSelect's 25 stages)

		internal static GameObject Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, parent == null || parent.gameObject.inScene);
			go.placeholder = true;
			if(parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			return go;
		}

		// GameObject.Find: the active object at that name or path ("/" first = from a root).
		internal static GameObject Find(string path)
		{
			bool rootOnly = path.StartsWith("/");
			string[] parts = (rootOnly ? path.Substring(1) : path).Split('/');
			List<Transform> starts = new List<Transform>();
			foreach(GameObject go in objects)
			{
				if(go.name == parts[0] && (!rootOnly || go.transform.parentT == null)) starts.Add(go.transform);
			}
			bool any = false;
			foreach(Transform s in starts)
			{
				foreach(Transform m in Matches(s, parts, 1))
				{
					if(m.gameObject.activeInHierarchy) return m.gameObject;
					any = true;
				}
			}
			if(any) return null;
			Transform best = null;
			int depth = 0;
			foreach(Transform s in starts)
			{
				int d = 0;
				Transform t = Deepest(s, parts, 1, ref d);
				if(best == null || d > depth) { best = t; depth = d; }
			}
			if(best == null) { best = Placeholder(parts[0], null).transform; depth = 1; }
			for(int i = depth; i < parts.Length; i++) best = Placeholder(parts[i], best).transform;
			return best.gameObject;
		}

		internal static GameObject FindWithTag(string tag)
		{
			bool any = false;
			foreach(GameObject go in objects)
			{
				if(go.tag != tag) continue;
				if(go.activeInHierarchy) return go;
				any = true;
			}
			if(any) return null;
			GameObject made = Placeholder(tag, null);
			made.tag = tag;
			return made;
		}

		// Every descendant of t reached by parts[i..] (inactive ones included).
		internal static IEnumerable<Transform> Matches(Transform t, string[] parts, int i)
		{
			if(i == parts.Length) { yield return t; yield break; }
			foreach(Transform c in t.children.ToArray())
			{
				if(c.name != parts[i]) continue;
				foreach(Transform m in Matches(c, parts, i + 1)) yield return m;
			}
		}

		// The deepest descendant reached by a prefix of parts[i..]; depth = how many parts matched in all.
		static Transform Deepest(Transform t, string[] parts, int i, ref int depth)
		{
			Transform best = t;
			depth = i;
			if(i == parts.Length) return best;
			foreach(Transform c in t.children)
			{
				if(c.name != parts[i]) continue;
				int d = 0;
				Transform r = Deepest(c, parts, i + 1, ref d);
				if(d > depth) { depth = d; best = r; }
			}
			return best;
		}

		internal static Transform MakePath(Transform t, string[] parts, int i)
		{
			int depth = 0;
			Transform at = Deepest(t, parts, i, ref depth);
			for(int k = depth; k < parts.Length; k++) at = Placeholder(parts[k], at).transform;
			return at;
		}

		// Rule 3: each serialized field (public or [SerializeField], instance, not readonly/const/[NonSerialized]),
		// base classes' too, gets a value where it has none.
		internal static void Fill(Component c) { FillFields(c, c.GetType(), 0); }

		static void FillFields(object target, System.Type type, int depth)
		{
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for(System.Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(flags))
				{
					if(f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
					if(!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(target, Value(f.FieldType, f.GetValue(target), f.Name, depth));
				}
			}
		}

		static object Value(System.Type type, object v, string name, int depth)
		{
			if(type == typeof(string)) return v ?? "";
			if(depth > 7) return v;		// Unity's serializer stops nesting there too
			if(type.IsArray)
			{
				System.Type e = type.GetElementType();
				if(type.GetArrayRank() != 1 || !(e.IsValueType || e == typeof(string) || typeof(Object).IsAssignableFrom(e) || IsSerializable(e))) return v;
				System.Array a = (System.Array)v ?? System.Array.CreateInstance(e, ArrayLength);
				for(int i = 0; i < a.Length; i++) a.SetValue(Value(e, a.GetValue(i), name, depth + 1), i);
				return a;
			}
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return v ?? System.Activator.CreateInstance(type);
			if(typeof(Object).IsAssignableFrom(type)) return v ?? Asset(type, name, depth);
			if(IsSerializable(type))
			{
				object o = v ?? New(type);
				if(o != null) FillFields(o, type, depth + 1);
				return o;
			}
			return v;
		}

		// The game's own [Serializable] classes and structs (not .NET's, not enums).
		static bool IsSerializable(System.Type t)
		{
			return t.IsDefined(typeof(System.SerializableAttribute), false) && !t.IsEnum && !typeof(System.Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
		}

		static object New(System.Type t)
		{
			if(t.IsAbstract || t.IsInterface) return null;
			try { return System.Activator.CreateInstance(t, true); }
			catch(System.MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// A game behaviour: the scene's one (rule 1); another component: a new placeholder named after the field carrying
		// it; a GameObject: a new placeholder; an asset or ScriptableObject: a blank one named after the field.
		static Object Asset(System.Type type, string name, int depth)
		{
			if(type == typeof(GameObject)) return Placeholder(name, null);
			if(type.IsAbstract) return null;
			if(typeof(Component).IsAssignableFrom(type))
			{
				if(type.Assembly != typeof(Object).Assembly) return Object.FindObjectOfType(type);
				GameObject go = Placeholder(name, null);
				return type == typeof(Transform) ? go.transform : go.GetComponent(type, true);
			}
			Object asset = (Object)New(type);
			asset.name = name;
			if(asset is ScriptableObject) FillFields(asset, type, depth + 1);
			return asset;
		}
	}
}
