// Stand-in for the Unity engine (not Unity's code): the part of the player that runs the scripts.
// It builds scenes from the host's builders, wakes behaviours, runs the frame loop, coroutines,
// Invoke, SendMessage, Instantiate and Destroy. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Pending> destroys = new List<Pending>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int building;
		public static bool quit;

		internal class Pending
		{
			public MonoBehaviour target;
			public Object obj;
			public string method;
			public float time;
			public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		/// <summary>Every live GameObject, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Clears every object, the clock, the input and the saved prefs cache, for a new start.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
			quit = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Physics.inside.Clear();
			// The random seed is reset to 1 on every start, so runs repeat; Unity instead seeds
			// its generator differently on each launch.
			Random.seed = 1;
		}

		internal static AsyncOperation Load(string name, bool additive)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' is not in the build"); return null; }
			AsyncOperation op = new AsyncOperation();
			loads.Add((name, additive, op));
			return op;
		}

		/// <summary>Builds a scene at once: nothing wakes while it is built, then its behaviours wake in creation order.</summary>
		public static void Build(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent is null) DestroyNow(go);
			int first = behaviours.Count;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (Behaviour b in behaviours.GetRange(first, behaviours.Count - first)) Wake(b);
		}

		// Wakes or puts to sleep every behaviour of go's hierarchy after its state changed.
		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go is null || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b) Wake(b);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static void Wake(Behaviour b)
		{
			if (b.destroyed) return;
			bool shown = b.gameObject.activeInHierarchy;
			if (shown && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				shown = b.gameObject.activeInHierarchy;
			}
			if (shown && b.enabled && !b.live && !b.destroyed)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
			else if ((!shown || !b.enabled) && b.live)
			{
				b.live = false;
				if (!shown) coroutines.RemoveAll(c => c.owner == b);
				Call(b, "OnDisable");
			}
		}

		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methods[key] = list.ToArray();
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

		// Calls each method of that name; one without a parameter is called even when a value is given.
		internal static bool Call(Component c, string name, object value = null)
		{
			MethodInfo[] found = Find(c.GetType(), name);
			foreach (MethodInfo m in found)
			{
				try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
			}
			return found.Length > 0;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, value);
			return any;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try
			{
				copy = Copy(source, map);
				copy.name = source.name + "(Clone)";
				foreach (object o in map.Values)
					if (o is Component c && !(c is Transform)) Remap(c, map);
			}
			finally { building--; }
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Refresh(copy);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			go.layer = source.layer;
			go.tag = source.tag;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = c.Clone();
				clone.gameObject = go;
				go.components.Add(clone);
				if (clone is Behaviour b)
				{
					b.awoken = b.live = b.started = false;
					behaviours.Add(b);
				}
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		// A reference to an object inside the copied hierarchy points at its copy; others stay shared.
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c), mapped;
					if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array n = (Array)a.Clone();
						for (int i = 0; i < n.Length; i++)
							if (n.GetValue(i) != null && map.TryGetValue(n.GetValue(i), out mapped)) n.SetValue(mapped, i);
						f.SetValue(c, n);
					}
					else if (v is IList l && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						IList n = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object o in l) n.Add(o != null && map.TryGetValue(o, out mapped) ? mapped : o);
						f.SetValue(c, n);
					}
				}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			destroys.Add(new Pending(null, null, Time.time + delay) { obj = obj });
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
				return;
			}
			Component component = (Component)obj;
			if (component is Behaviour b)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				coroutines.RemoveAll(c => c.owner == b);
				behaviours.Remove(b);
			}
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, frame = Time.frameCount };
			coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>Runs one frame: loads, Start, FixedUpdate, physics, Update, coroutines and Invoke, LateUpdate, Destroy.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			foreach ((string name, bool additive, AsyncOperation op) load in loads.ToArray())
			{
				loads.Remove(load);
				Build(load.name, load.additive);
				load.op.isDone = true;
			}
			Behaviour[] live = behaviours.FindAll(b => b.live).ToArray();
			foreach (Behaviour b in live)
				if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0)
			{
				// Here FixedUpdate and physics run exactly once per frame whenever time runs;
				// Unity runs them zero or more times a frame to keep its fixed timestep.
				Phase(live, "FixedUpdate");
				Physics.Step();
			}
			Phase(live, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.frame < Time.frameCount && c.Ready()) c.Step();
			foreach (Pending p in invokes.ToArray())
				if (Time.Reached(p.time))
				{
					invokes.Remove(p);
					if (p.target) Call(p.target, p.method);
				}
			Phase(live, "LateUpdate");
			foreach (Pending p in destroys.ToArray())
				if (Time.Reached(p.time)) { destroys.Remove(p); DestroyNow(p.obj); }
		}

		static void Phase(Behaviour[] live, string name)
		{
			foreach (Behaviour b in live)
				if (b.live && b.started) Call(b, name);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
		float until;

		internal bool Ready()
		{
			object wait = routine.Current;
			if (wait is WaitForSeconds) return Time.Reached(until);
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation a) return a.isDone;
			if (wait is WWW w) { w.Wait(); return true; }
			return true;
		}

		internal void Step()
		{
			frame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + " in coroutine of " + owner.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
			if (!more) { done = true; Engine.coroutines.Remove(this); return; }
			if (routine.Current is WaitForSeconds w) until = Time.time + w.seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
