// Stand-in for the Unity engine (UnityEngine): the player loop - scenes, life cycle, coroutines,
// Invoke, Destroy - and the engine's side that the start (host/) drives: scene builders, frames,
// input, pause and resume.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool finished, atEndOfFrame;
		internal object waitFor;
		internal float until;
		internal int frame;
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Component> loadingAdded = new List<Component>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static int currentScene, frame;
		internal static bool loading;
		static int? sceneToLoad;
		static AsyncOperation sceneOperation;

		internal class Invocation { public MonoBehaviour target; public string method; public float at; }

		// ---- the host's side ----
		public static void RegisterScene(int index, Action builder) { builders[index] = builder; }
		public static int LoadedScene { get { return currentScene; } }

		/// <summary>Drops every object and pending call: a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in roots.ToList()) DestroyNow(g);
			roots.Clear(); pendingDestroy.Clear(); running.Clear(); invokes.Clear(); loadingAdded.Clear();
			sceneToLoad = null; frame = 0; Time.time = 0;
			Input.Reset(); TouchScreenKeyboard.current = null;
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in roots.ToList()) if (!g.keep) DestroyNow(g);
			currentScene = index;
			loading = true;
			try { builders[index](); }
			finally { loading = false; }
			List<Component> added = loadingAdded.ToList();
			loadingAdded.Clear();
			foreach (MonoBehaviour mb in added.OfType<MonoBehaviour>()) Awake(mb);
			foreach (MonoBehaviour mb in added.OfType<MonoBehaviour>())
				if (mb.awoken && !Dying(mb.gameObject)) Call(mb, "OnApplicationPause", false);
		}

		internal static void RequestLoad(int index, AsyncOperation op) { sceneToLoad = index; sceneOperation = op; }

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			// Start runs for any awoken behaviour on its first frame even while the behaviour is
			// disabled, unlike Unity, which holds Start back until the behaviour is enabled.
			foreach (MonoBehaviour mb in Behaviours()) if (!mb.started && mb.awoken) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			foreach (Invocation inv in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if (inv.target != null) Call(inv.target, inv.method);
			}
			foreach (Coroutine c in running.ToList()) if (!c.atEndOfFrame) Resume(c);
			foreach (Animation a in AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>()).ToList()) a.Advance(Time.deltaTime);
			foreach (Coroutine c in running.ToList()) if (c.atEndOfFrame) Resume(c);
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			Input.EndFrame();
			// A requested scene loads at the end of the frame in which it was asked for, and its
			// operation is done right after, where Unity's asynchronous load can span several
			// frames.
			if (sceneToLoad.HasValue)
			{
				int n = sceneToLoad.Value;
				sceneToLoad = null;
				LoadScene(n);
				sceneOperation.isDone = true;
			}
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / Time.deltaTime - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken) Call(mb, "OnApplicationPause", paused);
		}

		// ---- objects ----
		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject r in roots.ToList())
				foreach (GameObject g in Walk(r)) yield return g;
		}
		static IEnumerable<GameObject> Walk(GameObject g)
		{
			if (g.destroyed) yield break;
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject d in Walk(c.gameObject)) yield return d;
		}
		static List<MonoBehaviour> Behaviours()
		{
			return AllObjects().Where(g => g.activeInHierarchy && !Dying(g)).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Dying(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parent) if (pendingDestroy.Contains(t.gameObject)) return true;
			return false;
		}

		internal static void Added(Component c)
		{
			if (loading) { loadingAdded.Add(c); return; }
			if (c is MonoBehaviour mb) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool before)
		{
			bool now = g.activeInHierarchy;
			if (now == before || loading) return;
			foreach (GameObject d in Walk(g).Where(x => x.activeSelf || x == g).ToList())
				foreach (MonoBehaviour mb in d.components.OfType<MonoBehaviour>().ToList())
				{
					if (now)
					{
						if (!d.activeInHierarchy) continue;
						if (!mb.awoken) Awake(mb); else if (mb.enabled) Call(mb, "OnEnable");
					}
					else if (mb.awoken)
					{
						foreach (Coroutine c in mb.coroutines) c.finished = true;
						if (mb.enabled) Call(mb, "OnDisable");
					}
				}
		}

		/// <summary>
		/// Nothing is called on the behaviours this destroys, unlike Unity, which calls OnDisable
		/// on the enabled ones and OnDestroy on those that were awoken.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (GameObject d in Walk(g).ToList())
				{
					foreach (Component c in d.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb) foreach (Coroutine co in mb.coroutines) co.finished = true;
					}
					d.destroyed = true;
				}
				Transform p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneTree(original, null, map, made);
			foreach (Component c in made) Remap(c, map);
			foreach (Component c in made) c.OnCloned(map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position ?? original.transform.position;
			copy.transform.localRotation = rotation ?? original.transform.rotation;
			copy.transform.localScale = original.transform.lossyScale;
			roots.Add(copy);
			foreach (MonoBehaviour mb in made.OfType<MonoBehaviour>()) Added(mb);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name, true) { layer = src.layer, activeSelfFlag = src.activeSelfFlag, scene = currentScene };
			map[src] = g;
			foreach (Component c in src.components.ToList())
			{
				Component k;
				if (c is Transform t)
					k = new Transform { localPosition = t.localPosition, localRotation = t.localRotation, localScale = t.localScale };
				else if (c is MonoBehaviour)
				{
					k = (Component)Activator.CreateInstance(c.GetType());
					foreach (FieldInfo f in Fields(c.GetType()))
						if (f.IsPublic && Serialized(f.FieldType)) f.SetValue(k, f.GetValue(c));
					((Behaviour)k).enabled = ((Behaviour)c).enabled;
				}
				else k = (Component)c.ShallowCopy();
				map[c] = k;
				g.Attach(k);
				if (!(k is Transform)) made.Add(k);
			}
			if (parent != null) g.transform.Adopt(parent);
			foreach (Transform child in src.transform.children.ToList())
				if (!child.destroyed) CloneTree(child.gameObject, g.transform, map, made);
			return g;
		}

		static bool Serialized(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
				if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object m))
					f.SetValue(c, m);
		}

		// ---- calls by name ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(t, name)] = m;
		}

		internal static void Call(MonoBehaviour mb, string method, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.Log("Exception in " + mb.GetType().Name + "." + method + ": " + e.InnerException); }
		}

		internal static void Send(GameObject g, string method, object arg)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Call(mb, method, arg);
		}

		// ---- coroutines ----
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			running.Add(c);
			Step(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			if (c.finished || c.owner.destroyed) { Finish(c); return; }
			object w = c.waitFor;
			if (c.atEndOfFrame) { }
			else if (w is WaitForSeconds) { if (Time.time + 1e-4f < c.until) return; }
			else if (w is Coroutine inner) { if (!inner.finished) return; }
			else if (w is WWW www) { if (!www.isDone) return; }
			else if (w is AsyncOperation op) { if (!op.isDone) return; }
			else if (c.frame >= frame) return;
			Step(c);
		}

		static void Step(Coroutine c)
		{
			c.atEndOfFrame = false;
			while (c.stack.Count > 0 && !c.finished)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.Log("Exception in coroutine " + c.owner.GetType().Name + ": " + ex); Finish(c); return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				c.frame = frame;
				if (y is WaitForSeconds ws) c.until = Time.time + ws.seconds;
				if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
				return;
			}
			Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			running.Remove(c);
			c.owner.coroutines.Remove(c);
		}
	}
}
