// Stand-in for the Unity engine (not Unity's code, written from the scripts' calls):
// the player loop (Engine, the host's entries), messages by reflection, Instantiate, Destroy,
// coroutines, scene loading and the host's animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> s_pending = new List<GameObject>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<Coroutine> s_routines = new List<Coroutine>();
		static readonly List<(double due, Action action)> s_timers = new List<(double, Action)>();
		static readonly List<(GameObject go, string method, double due)> s_animDue = new List<(GameObject, string, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static string s_pendingLoad;
		static bool s_inFrame, s_building;
		static int s_frame;
		static double s_fixedAccum;
		const double Eps = 1e-6;

		public static bool QuitRequested { get; internal set; }

		// How many scenes have loaded since the start (or Reset): the host sees a reload of the same scene.
		public static int SceneLoads { get; private set; }

		public static IEnumerable<GameObject> SceneObjects => objects.FindAll(g => !g.destroyed && !g.isPrefab);

		public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

		public static void Reset()
		{
			foreach (GameObject g in objects) MarkDestroyed(g);
			objects.Clear(); s_pending.Clear(); s_destroyQueue.Clear(); s_routines.Clear(); s_timers.Clear(); s_animDue.Clear();
			s_scenes.Clear();
			s_pendingLoad = null; s_fixedAccum = 0; s_frame = 0;
			Physics.Reset();
			Input.ResetAll();
			Time.timeScale = 1; Time.now = 0;
			PlayerPrefs.Clear();
			Random.seed = 0;
			Application.loadedLevelName = "";
			QuitRequested = false;
			SceneLoads = 0;
			AutoFade.ResetState();
		}

		public static void LoadNow(string name)
		{
			s_pendingLoad = null;
			foreach (GameObject g in objects.ToArray())
			{
				if (g.wasLive && !g.destroyed) Deactivated(g);
			}
			foreach (GameObject g in objects) MarkDestroyed(g);
			objects.Clear(); s_pending.Clear(); s_destroyQueue.Clear(); s_animDue.Clear();
			s_routines.Clear();
			Physics.Reset();
			Application.loadedLevelName = name;
			SceneLoads++;
			// A scene name with no registered builder still tears the current scene down and loads
			// an empty one here. Unity instead logs an error for an unknown level name and keeps
			// the current scene in place.
			if (s_scenes.TryGetValue(name, out Action build))
			{
				s_building = true;
				try { build(); }
				finally { s_building = false; }
			}
			else Console.Error.WriteLine("Scene '" + name + "' has no builder; it is loaded empty.");
			FlushPending();
		}

		public static void Frame()
		{
			s_inFrame = true;
			try
			{
				s_frame++;
				FlushPending();
				Time.now += Time.deltaTime;
				RunStarts();
				s_fixedAccum += Time.deltaTime;
				// The number of fixed steps run in one frame has no upper bound here. Unity limits
				// how much time one frame can feed to fixed updates through Time.maximumDeltaTime.
				while (s_fixedAccum >= Time.FixedStep - Eps)
				{
					s_fixedAccum -= Time.FixedStep;
					Time.inFixed = true;
					try { foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "FixedUpdate", null, false); }
					finally { Time.inFixed = false; }
					Physics.StepTriggers();
				}
				foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "Update", null, false);
				RunCoroutines();
				RunAnimationEvents();
				RunDestroys();
				if (s_pendingLoad != null) LoadNow(s_pendingLoad);
			}
			finally
			{
				s_inFrame = false;
				Input.EndFrame();
			}
		}

		// ---- internals ----

		internal static void QueueLoad(string name) => s_pendingLoad = name;
		internal static void After(float seconds, Action action) => s_timers.Add((Time.now + seconds, action));

		internal static void Created(GameObject g)
		{
			objects.Add(g);
			if (s_inFrame && !s_building) g.born = true;
			else s_pending.Add(g);
		}

		static void FlushPending()
		{
			GameObject[] list = s_pending.ToArray();
			s_pending.Clear();
			foreach (GameObject g in list) g.born = true;
			foreach (GameObject g in list) if (!g.wasLive && IsLive(g)) Activated(g);
		}

		internal static bool Findable(GameObject g) => !g.destroyed && !g.isPrefab && g.activeInHierarchy;
		internal static bool IsLive(GameObject g) => g.born && !g.isPrefab && !g.destroyed && g.activeInHierarchy;
		internal static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.m_go.wasLive;

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.m_go); foreach (Transform c in t.m_children) Walk(c); }
			Walk(root.m_transform);
			return list;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (g.wasLive)
					foreach (Component c in g.components)
						if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		// Delivers activation/deactivation messages for every object under root whose state changed.
		internal static void Refresh(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
			{
				bool now = IsLive(g);
				if (now && !g.wasLive) Activated(g);
				else if (!now && g.wasLive) Deactivated(g);
			}
		}

		static void Activated(GameObject g)
		{
			g.wasLive = true;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (!g.wasLive) return;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
				if (g.wasLive && b.enabled) Call(b, "OnEnable", null, false);
			}
			if (g.wasLive) FireAnim(g, 2, null);
		}

		static void Deactivated(GameObject g)
		{
			g.wasLive = false;
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed && b.enabled && b.awoken) Call(b, "OnDisable", null, false);
				if (c is Animator a) a.ResetState();
			}
			foreach (Coroutine r in s_routines) if (r.owner != null && r.owner.m_go == g) r.done = true;
			s_animDue.RemoveAll(e => e.go == g);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || mb.destroyed || !mb.m_go.wasLive) return;
			if (!mb.enabled) { Call(mb, "OnDisable", null, false); return; }
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			Call(mb, "OnEnable", null, false);
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = g;
			g.components.Add(c);
			if (c is MonoBehaviour b && g.wasLive)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
				if (g.wasLive && b.enabled) Call(b, "OnEnable", null, false);
			}
			return c;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started || !Live(b)) continue;
					b.started = true;
					any = true;
					Call(b, "Start", null, false);
				}
				if (!any) break;
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (s_methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { best = m; break; }
					if (withArg && n == 0 && best == null) best = m;
				}
				if (best != null && best.GetParameters().Length == (withArg ? 1 : 0)) break;
			}
			s_methods[(type, name, withArg)] = best;
			return best;
		}

		// Calls a message on one behaviour; an exception is printed and the frame goes on, as in Unity.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, withArg);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
				if (r is IEnumerator e) StartCoroutine(b, e);
			}
			catch (Exception ex) { Console.Error.WriteLine(ex); }
			return true;
		}

		/// <summary>
		/// A message that no behaviour handles passes silently here. Unity's SendMessage, with its
		/// default options, logs an error when no component has the method.
		/// </summary>
		internal static void SendMessage(GameObject g, string name, object arg, bool withArg)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b && Live(b)) Call(b, name, arg, withArg);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner != null && !owner.m_go.wasLive)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine { owner = owner };
			r.stack.Push(routine);
			s_routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			r.lastFrame = s_frame;
			r.waitFor = null;
			r.waitUntil = 0;
			while (!r.done)
			{
				if (r.stack.Count == 0) { r.done = true; return; }
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Console.Error.WriteLine(ex); r.done = true; return; }
				if (!moved) { r.stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: r.waitUntil = Time.now + w.seconds; return;
					case IEnumerator nested: r.stack.Push(nested); continue;
					case Coroutine other: r.waitFor = other; return;
					default: return;
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine r in s_routines.ToArray())
			{
				if (r.done || r.lastFrame == s_frame) continue;
				if (r.owner != null && (r.owner.destroyed || !r.owner.m_go.wasLive)) { r.done = true; continue; }
				if (r.waitFor != null && !r.waitFor.done) continue;
				if (r.waitUntil > Time.now + Eps) continue;
				Step(r);
			}
			s_routines.RemoveAll(r => r.done);
			foreach (var t in s_timers.ToArray())
			{
				if (t.due > Time.now + Eps) continue;
				s_timers.Remove(t);
				try { t.action(); } catch (Exception ex) { Console.Error.WriteLine(ex); }
			}
		}

		// ---- animation events (host data) ----

		internal static void FireAnim(GameObject g, int kind, string key)
		{
			if (g.animEvents == null || !g.wasLive) return;
			foreach (AnimEvent e in g.animEvents)
				if (e.kind == kind && e.key == key) s_animDue.Add((g, e.method, Time.now + e.delay));
		}

		static void RunAnimationEvents()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				var due = s_animDue.FindAll(e => e.due <= Time.now + Eps);
				if (due.Count == 0) return;
				foreach (var e in due)
				{
					s_animDue.Remove(e);
					if (e.go.wasLive) SendMessage(e.go, e.method, null, false);
				}
			}
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj)
		{
			// A Transform passed to Destroy is dropped without a word here. Unity logs an error
			// that destroying the transform component is not permitted.
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !(obj is Transform)) s_destroyQueue.Add(obj);
		}

		/// <summary>
		/// Neither this nor a scene load ever sends OnDestroy here; behaviours only get OnDisable.
		/// Unity also calls OnDestroy on each awoken behaviour as it is destroyed.
		/// </summary>
		static void RunDestroys()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object obj = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject g)
				{
					List<GameObject> sub = Subtree(g);
					foreach (GameObject s in sub) if (s.wasLive) Deactivated(s);
					g.m_transform.m_parent?.m_children.Remove(g.m_transform);
					g.m_transform.m_parent = null;
					foreach (GameObject s in sub) { MarkDestroyed(s); objects.Remove(s); }
				}
				else if (obj is Component c)
				{
					if (c is MonoBehaviour b && b.enabled && b.awoken && c.m_go.wasLive) Call(b, "OnDisable", null, false);
					c.destroyed = true;
					c.m_go.components.Remove(c);
					foreach (Coroutine r in s_routines) if (r.owner == c) r.done = true;
				}
				else obj.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			g.wasLive = false;
			foreach (Component c in g.components) c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcRoot = original as GameObject ?? (original as Component)?.m_go;
			if (srcRoot == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> src = Subtree(srcRoot), copies = new List<GameObject>();
			foreach (GameObject s in src)
			{
				GameObject c = new GameObject(s.name, false) { tag = s.tag, m_active = s.m_active };
				if (s.animEvents != null) c.animEvents = new List<AnimEvent>(s.animEvents);
				map[s] = c;
				map[s.m_transform] = c.m_transform;
				if (s != srcRoot)
				{
					Transform p = ((GameObject)map[s.m_transform.m_parent.m_go]).m_transform;
					c.m_transform.m_parent = p;
					p.m_children.Add(c.m_transform);
				}
				foreach (Component sc in s.components)
				{
					if (sc is Transform || sc.destroyed) continue;
					Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
					cc.m_go = c;
					c.components.Add(cc);
					map[sc] = cc;
				}
				copies.Add(c);
			}
			foreach (var pair in map)
				if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
			GameObject root = copies[0];
			root.name = srcRoot.name + "(Clone)";
			root.m_transform.localPosition = position ?? srcRoot.m_transform.position;
			root.m_transform.rotation = rotation ?? srcRoot.m_transform.rotation;
			root.m_transform.localScale = srcRoot.m_transform.lossyScale;
			foreach (GameObject c in copies)
			{
				objects.Add(c);
				if (s_building) s_pending.Add(c);
				else c.born = true;
			}
			if (root.born) Refresh(root);
			return map[original];
		}

		/// <summary>
		/// Every instance field not marked [NonSerialized] is copied here, private ones included.
		/// Unity's Instantiate copies only serialized fields and leaves private unserialized fields
		/// at their initial values.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
#pragma warning disable SYSLIB0050 // [NonSerialized] marks the engine's own bookkeeping, never copied
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
#pragma warning restore SYSLIB0050
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		// A reference into the copied hierarchy points at its copy; lists and arrays are new ones.
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					Array a2 = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) a2.SetValue(Remap(a.GetValue(i), map), i);
					return a2;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList l2 = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) l2.Add(Remap(e, map));
					return l2;
				// Any other reference, such as an instance of a [Serializable] class or a
				// dictionary, is shared between original and clone here. Unity copies a
				// serializable class by value and does not copy a dictionary field.
				default: return v;
			}
		}
	}

	internal sealed class AnimEvent
	{
		internal readonly int kind;   // 1 bool set true, 2 object enabled
		internal readonly string key, method;
		internal readonly float delay;
		internal AnimEvent(int kind, string key, float delay, string method) { this.kind = kind; this.key = key; this.delay = delay; this.method = method; }
	}

	// Host entries: the animation events Unity's clips would hold. After delay seconds of scaled time
	// the method name is sent to the object (if it still exists and is active).
	public static class AnimationEvents
	{
		static void Add(GameObject go, AnimEvent e) => (go.animEvents ??= new List<AnimEvent>()).Add(e);
		public static void OnBool(GameObject go, string boolName, float delay, string method) => Add(go, new AnimEvent(1, boolName, delay, method));
		public static void OnEnable(GameObject go, float delay, string method) => Add(go, new AnimEvent(2, null, delay, method));
	}
}
