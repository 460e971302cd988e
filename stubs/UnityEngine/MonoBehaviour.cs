// Stand-in for Unity's MonoBehaviour and its scheduling: messages and by-name calls (any access level, base classes,
// overrides), coroutines (null/0, WaitForSeconds, Coroutine, WWW, AsyncOperation) and Invoke. Exceptions are logged.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int addedFrame;		// the frame it woke in: Start waits for a later frame

		internal override void Copied() { awoken = false; started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			object[] args = hasValue ? new object[] { value } : null;
			MethodInfo m = Runtime.FindMethod(GetType(), methodName, args);
			if(m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object routine;
			if(!Runtime.Call(this, m, args, out routine)) return null;
			return Runtime.StartCoroutine(this, (IEnumerator)routine, methodName);
		}

		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, methodName, null); }
		public void StopCoroutine(IEnumerator routine) { if(routine != null) Runtime.StopCoroutines(this, null, routine); }
		public void StopAllCoroutines() { Runtime.StopCoroutines(this, null, null); }

		// Calls a parameterless method after time seconds; as in Unity, a method that takes parameters is not called.
		public void Invoke(string methodName, float time)
		{
			MethodInfo m = Runtime.FindMethod(GetType(), methodName, null);
			if(m == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Runtime.invokes.Add(new Runtime.Invocation { target = this, method = m, due = Time.time + time });
		}
	}

	public class YieldInstruction
	{
		internal YieldInstruction() {}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;		// set when started by name
		internal bool done, stopped, stepping, stopAsked;
		internal int lastFrame;			// the frame it last ran in
		internal float resumeAt;		// WaitForSeconds
		internal WWW www;				// waiting for a download
		internal Coroutine waitingOn, parent;

		internal Coroutine() {}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation() {}
	}

	internal static partial class Runtime
	{
		internal class Invocation
		{
			internal MonoBehaviour target;
			internal MethodInfo method;
			internal float due;
		}

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<KeyValuePair<System.Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<System.Type, string>, MethodInfo[]>();

		// Methods of that name at any access level, the most derived class first (so overrides win); the engine's own skipped.
		static MethodInfo[] Methods(System.Type type, string name)
		{
			KeyValuePair<System.Type, string> key = new KeyValuePair<System.Type, string>(type, name);
			MethodInfo[] found;
			if(methods.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			List<MethodInfo> list = new List<MethodInfo>();
			for(System.Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(flags)) if(m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
			}
			return methods[key] = list.ToArray();
		}

		// With no argument: a parameterless method. With one: a method whose one parameter takes it, else a parameterless one.
		internal static MethodInfo FindMethod(System.Type type, string name, object[] args)
		{
			MethodInfo[] all = Methods(type, name);
			if(args != null)
			{
				foreach(MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if(ps.Length != 1) continue;
					System.Type p = ps[0].ParameterType;
					if(args[0] == null ? !p.IsValueType || System.Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(args[0])) return m;
				}
			}
			foreach(MethodInfo m in all) if(m.GetParameters().Length == 0) return m;
			return null;
		}

		// Calls m, logging what it throws (as Unity does); false when it threw.
		internal static bool Call(object target, MethodInfo m, object[] args, out object result)
		{
			result = null;
			try
			{
				result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
				return true;
			}
			catch(System.Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}

		// Sends a message to one behaviour; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine. False if no receiver.
		internal static bool Send(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args);
			if(m == null) return false;
			object result;
			if(Call(mb, m, args, out result) && result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, null);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if(routine == null) return null;
			if(!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			co.lastFrame = frame;
			while(true)
			{
				bool more;
				co.stepping = true;
				try { more = co.routine.MoveNext(); }
				catch(System.Exception e)
				{
					co.stepping = false;
					Debug.LogException(e);
					End(co, false);
					return;
				}
				co.stepping = false;
				if(co.done) return;
				if(!more) { End(co, true); return; }
				if(co.stopAsked) { End(co, false); return; }
				object y = co.routine.Current;
				Coroutine child = y as Coroutine;
				if(child != null)
				{
					if(child.done && !child.stopped) continue;
					co.waitingOn = child;		// a stopped child never resumes its parent (Unity)
					child.parent = co;
					return;
				}
				if(y is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)y).seconds;
				co.www = y as WWW;
				return;
			}
		}

		// A finished coroutine resumes the one waiting on it at once; a stopped one does not.
		static void End(Coroutine co, bool finished)
		{
			co.done = true;
			co.stopped = !finished;
			coroutines.Remove(co);
			Coroutine p = co.parent;
			if(finished && p != null && !p.done && p.waitingOn == co)
			{
				p.waitingOn = null;
				Step(p);
			}
		}

		// Stops coroutines of mb: those started by that name, or from that routine, or all (both null).
		internal static void StopCoroutines(MonoBehaviour mb, string methodName, IEnumerator routine)
		{
			foreach(Coroutine co in coroutines.ToArray())
			{
				if(co.owner != mb || co.done) continue;
				if(methodName != null && co.methodName != methodName) continue;
				if(routine != null && co.routine != routine) continue;
				if(co.stepping) co.stopAsked = true;	// stopping itself: it ends at its next yield
				else End(co, false);
			}
		}

		// The frame's coroutine pass: each one not run yet this frame whose wait is over goes on.
		internal static void ResumeCoroutines()
		{
			foreach(Coroutine co in coroutines.ToArray())
			{
				if(co.done || co.lastFrame == frame || co.waitingOn != null) continue;
				if(co.resumeAt > time + 1e-4f || (co.www != null && !co.www.isDone)) continue;
				co.resumeAt = 0f;
				co.www = null;
				Step(co);
			}
		}

		// The frame's Invoke pass: the due calls in order of time.
		internal static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.due <= time + 1e-4f);
			foreach(Invocation i in System.Linq.Enumerable.OrderBy(due, i => i.due))
			{
				invokes.Remove(i);
				object result;
				if(!Object.Dead(i.target)) Call(i.target, i.method, null, out result);
			}
		}
	}
}
