// Stand-in for the Unity engine's player loop (extra API, not Unity's): one Step() is one frame of
// 1/60 s (scaled by Time.timeScale). Frame order: BeforeFrame hook, pending Start, fixed steps
// (FixedUpdate, FixedStep hook, WaitForFixedUpdate), Update, EngineTick, AfterUpdate hook, coroutines,
// Invokes, LateUpdate, EndOfFrame hook + WaitForEndOfFrame, scene activation, destroyed objects removed.
// Messages go to MonoBehaviours by reflection (any access, most-derived declaration); exceptions out of
// game code are caught, logged with Debug.LogException and counted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Every Step advances the clock by exactly this much unscaled time, whereas in Unity a
		/// frame's duration is the real time elapsed since the previous frame.
		/// </summary>
		internal const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static Type constructingType;
		internal static GameObject constructingOwner;
		static readonly List<Component> tickers = new List<Component>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static int deferDepth;
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static int fixedSerial, eofSerial;
		static double fixedAcc;
		static bool quitSent;
		static readonly Dictionary<Type, Dictionary<string, Message>> messageCache = new Dictionary<Type, Dictionary<string, Message>>();
		static readonly Dictionary<Type, bool> tickCache = new Dictionary<Type, bool>();

		sealed class InvokeEntry
		{
			public MonoBehaviour mb;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		/// <summary>Frames run since the last Reset.</summary>
		public static int FrameCount { get; private set; }
		/// <summary>Exceptions thrown out of game messages, coroutines, invokes and callbacks.</summary>
		public static int ExceptionCount { get; set; }
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }

		public static event Action BeforeFrame, FixedStep, AfterUpdate, EndOfFrame, WorldReset;

		// ---------------------------------------------------------------- running

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void RunFor(float unscaledSeconds) { Run((int)Math.Ceiling(unscaledSeconds / FrameTime - 1e-4)); }

		/// <summary>Steps until done() is true (checked before each frame); false if maxUnscaledSeconds pass first.</summary>
		public static bool RunUntil(Func<bool> done, float maxUnscaledSeconds)
		{
			int max = (int)Math.Ceiling(maxUnscaledSeconds / FrameTime - 1e-4);
			for (int i = 0; i < max; i++)
			{
				if (done())
					return true;
				Step();
			}
			return done();
		}

		public static void Step()
		{
			FrameCount++;
			Time.BeginFrame();
			Raise(BeforeFrame);
			RunStarts();
			fixedAcc += Time.deltaTime;
			double fdt = Time.fixedDeltaTime;
			while (fdt > 0 && fixedAcc >= fdt - 1e-7)
			{
				fixedAcc -= fdt;
				RunStarts();
				Time.BeginFixed(fdt);
				try
				{
					Broadcast("FixedUpdate");
					Raise(FixedStep);
					fixedSerial++;
					Resume(Coroutine.Fixed, fixedSerial);
				}
				finally
				{
					Time.inFixed = false;
				}
			}
			RunStarts();
			Broadcast("Update");
			foreach (var c in tickers.ToArray())
			{
				if (c.destroyed || c.owner == null || c.owner.isAsset || !c.owner.activeInHierarchy || (c is Behaviour && !((Behaviour)c).m_Enabled))
					continue;
				try
				{
					c.EngineTick();
				}
				catch (Exception e)
				{
					ReportException(e);
				}
			}
			Raise(AfterUpdate);
			foreach (var co in coroutines.ToArray())
				if (!co.done && Ready(co))
					Advance(co);
			RunInvokes();
			Broadcast("LateUpdate");
			Raise(EndOfFrame);
			eofSerial++;
			Resume(Coroutine.EndOfFrame, eofSerial);
			SceneManager.EndOfFrame();
			ProcessDestroys();
			// Unity's Application.Quit ends the player after sending OnApplicationQuit. Here the
			// request only makes the end of this frame send OnApplicationQuit once to awake,
			// non-asset MonoBehaviours, and later Step calls still run full frames.
			if (QuitRequested && !quitSent)
			{
				quitSent = true;
				foreach (var mb in behaviours.ToArray())
					if (!mb.destroyed && mb.awoken && !mb.owner.isAsset)
						Send(mb, "OnApplicationQuit", null);
			}
			Compact();
		}

		/// <summary>Fresh world: every object dropped without messages, scenes, builders, clocks, PlayerPrefs
		/// (read again from their file, if any), Random, Resources and counters reset; then WorldReset is raised.</summary>
		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			tickers.Clear();
			startQueue.Clear();
			pendingAwake.Clear();
			deferDepth = 0;
			destroyQueue.Clear();
			timedDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			FrameCount = 0;
			fixedAcc = 0;
			fixedSerial = eofSerial = 0;
			Time.ResetClock();
			SceneManager.ResetScenes();
			PlayerPrefs.ResetPrefs();
			Random.Reseed();
			Resources.registry.Clear();
			Input.mousePosition = new Vector3(0f, 0f, 0f);
			Screen.width = 1920;
			Screen.height = 1080;
			Application.OpenedURLs.Clear();
			ExceptionCount = 0;
			QuitRequested = false;
			quitSent = false;
			Raise(WorldReset);
		}

		/// <summary>Awake/OnEnable of the MonoBehaviours created inside build run after it returns, in creation order.</summary>
		public static void Deferred(Action build)
		{
			deferDepth++;
			try
			{
				build();
			}
			finally
			{
				if (--deferDepth == 0)
					FlushAwake();
			}
		}

		/// <summary>Marks a GameObject hierarchy (or a component's) as a prefab/asset: no messages, not found, survives scene loads.</summary>
		public static void MarkAsset(Object o)
		{
			var go = o as GameObject;
			if (go == null && o is Component)
				go = ((Component)o).owner;
			if (go != null)
				MarkTree(go);
		}

		static void MarkTree(GameObject go)
		{
			go.isAsset = true;
			go.m_Scene = default(Scene);
			foreach (var c in go.components)
			{
				var mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, null);
					CancelInvokes(mb, null);
				}
			}
			foreach (var ch in go.m_Transform.children)
				MarkTree(ch.owner);
		}

		/// <summary>Calls one message on one MonoBehaviour (catch/log/count rule); false if it has no such method.</summary>
		public static bool SendMessageTo(Component c, string name, object arg)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || mb.owner == null || mb.owner.isAsset)
				return false;
			return Send(mb, name, arg);
		}

		/// <summary>Logs an exception thrown out of game code (Debug.LogException) and counts it.</summary>
		public static void ReportException(Exception e)
		{
			ExceptionCount++;
			Debug.LogException(e);
		}

		static void Raise(Action hook)
		{
			if (hook == null)
				return;
			foreach (Action h in hook.GetInvocationList())
			{
				try
				{
					h();
				}
				catch (Exception e)
				{
					ReportException(e);
				}
			}
		}

		// ---------------------------------------------------------------- messages

		sealed class Message
		{
			public MethodInfo method;
			public Type param; // null: no parameter
		}

		static Message FindMessage(Type type, string name)
		{
			Dictionary<string, Message> byName;
			if (!messageCache.TryGetValue(type, out byName))
				messageCache[type] = byName = new Dictionary<string, Message>();
			Message found;
			if (byName.TryGetValue(name, out found))
				return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					var ps = m.GetParameters();
					if (ps.Length <= 1)
					{
						found = new Message { method = m, param = ps.Length == 1 ? ps[0].ParameterType : null };
						break;
					}
				}
			byName[name] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			var msg = FindMessage(mb.GetType(), name);
			if (msg == null)
				return false;
			object[] args = null;
			if (msg.param != null)
			{
				if (arg == null ? msg.param.IsValueType : !msg.param.IsInstanceOfType(arg))
				{
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong argument");
					return true;
				}
				args = new[] { arg };
			}
			try
			{
				var r = msg.method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (name == "Start" && r is IEnumerator)
					StartCoroutine(mb, (IEnumerator)r);
			}
			catch (Exception e)
			{
				ReportException(e);
			}
			return true;
		}

		internal static bool SendToObject(GameObject go, string name, object arg)
		{
			if (go.isAsset)
				return false;
			bool any = false;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed)
					any |= Send(mb, name, arg);
			}
			return any;
		}

		static void Broadcast(string name)
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.destroyed && mb.started && mb.m_Enabled && !mb.owner.isAsset && mb.owner.activeInHierarchy)
					Send(mb, name, null);
		}

		// ---------------------------------------------------------------- lifecycle

		internal static Component Create(Type type, GameObject owner)
		{
			constructingType = type;
			constructingOwner = owner;
			try
			{
				var c = (Component)Activator.CreateInstance(type, true);
				c.owner = owner;
				return c;
			}
			finally
			{
				constructingType = null;
				constructingOwner = null;
			}
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			var tr = c as Transform;
			if (tr != null)
			{
				var old = go.m_Transform;
				go.m_Transform = tr;
				if (old == null)
					go.components.Insert(0, tr);
				else
				{
					go.components[go.components.IndexOf(old)] = tr;
					tr.m_Parent = old.m_Parent;
					if (old.m_Parent != null)
						old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = tr;
					tr.children.AddRange(old.children);
					foreach (var ch in tr.children)
						ch.m_Parent = tr;
					old.children.Clear();
					tr.m_LocalPosition = old.m_LocalPosition;
					tr.m_LocalRotation = old.m_LocalRotation;
					tr.m_LocalScale = old.m_LocalScale;
					old.destroyed = true;
				}
			}
			else
				go.components.Add(c);
			var type = c.GetType();
			bool ticks;
			if (!tickCache.TryGetValue(type, out ticks))
				tickCache[type] = ticks = type.GetMethod("EngineTick", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).DeclaringType != typeof(Component);
			if (ticks)
				tickers.Add(c);
			var mb = c as MonoBehaviour;
			if (mb == null)
				return;
			behaviours.Add(mb);
			if (deferDepth > 0)
			{
				mb.pendingAwake = true;
				pendingAwake.Add(mb);
			}
			else if (go.activeInHierarchy && !go.isAsset)
				Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			startQueue.Add(mb);
			Send(mb, "Awake", null);
			if (!mb.destroyed && mb.m_Enabled && !mb.onEnableSent && mb.owner.activeInHierarchy)
			{
				mb.onEnableSent = true;
				Send(mb, "OnEnable", null);
			}
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				var list = pendingAwake;
				pendingAwake = new List<MonoBehaviour>();
				foreach (var mb in list)
				{
					mb.pendingAwake = false;
					if (!mb.destroyed && !mb.awoken && !mb.owner.isAsset && mb.owner.activeInHierarchy)
						Wake(mb);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was || go.isAsset)
				return;
			if (now)
				Activate(go);
			else
				Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy || go.destroyed)
				return;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || mb.pendingAwake || !go.activeInHierarchy)
					continue;
				if (!mb.awoken)
					Wake(mb);
				else if (mb.m_Enabled && !mb.onEnableSent)
				{
					mb.onEnableSent = true;
					Send(mb, "OnEnable", null);
				}
			}
			foreach (var ch in go.m_Transform.children.ToArray())
				if (ch.owner.activeSelf)
					Activate(ch.owner);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null && c is Behaviour && ((Behaviour)c).m_Enabled)
					c.EngineOff();
				if (mb == null || mb.destroyed)
					continue;
				StopCoroutines(mb, null);
				if (mb.onEnableSent)
				{
					mb.onEnableSent = false;
					Send(mb, "OnDisable", null);
				}
			}
			foreach (var ch in go.m_Transform.children.ToArray())
				if (ch.owner.activeSelf)
					Deactivate(ch.owner);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null && !b.m_Enabled && b.owner != null && b.owner.activeInHierarchy)
				b.EngineOff();
			if (mb == null || mb.destroyed || mb.pendingAwake || mb.owner == null || mb.owner.isAsset)
				return;
			if (!b.m_Enabled)
			{
				if (mb.onEnableSent)
				{
					mb.onEnableSent = false;
					Send(mb, "OnDisable", null);
				}
			}
			else if (mb.awoken && !mb.onEnableSent && mb.owner.activeInHierarchy)
			{
				mb.onEnableSent = true;
				Send(mb, "OnEnable", null);
			}
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var mb in startQueue.ToArray())
				{
					if (mb.destroyed || mb.started || mb.owner.isAsset)
						startQueue.Remove(mb);
					else if (mb.m_Enabled && mb.owner.activeInHierarchy)
					{
						mb.started = true;
						startQueue.Remove(mb);
						any = true;
						Send(mb, "Start", null);
					}
				}
			}
		}

		// ---------------------------------------------------------------- destruction

		internal static void QueueDestroy(Object o, float t)
		{
			if (!Object.Alive(o))
				return;
			if (o is Transform && ((Transform)o).owner != null && ReferenceEquals(((Transform)o).owner.m_Transform, o))
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (t > 0f)
				timedDestroys.Add(new KeyValuePair<Object, double>(o, Time.timeD + t));
			else if (!o.destroyPending)
			{
				o.destroyPending = true;
				destroyQueue.Add(o);
			}
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < timedDestroys.Count; i++)
				if (timedDestroys[i].Value <= Time.timeD + 1e-6)
				{
					QueueDestroy(timedDestroys[i].Key, 0f);
					timedDestroys.RemoveAt(i--);
				}
			while (destroyQueue.Count > 0)
			{
				var o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		/// <summary>
		/// A GameObject or Component goes through the OnDisable and OnDestroy passes. Any other
		/// Object is only flagged destroyed with no message, while Unity sends OnDisable and
		/// OnDestroy to a ScriptableObject it destroys.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o))
				return;
			var go = o as GameObject;
			var c = o as Component;
			if (go != null)
				DestroyTree(go);
			else if (c != null)
			{
				if (c.owner != null && ReferenceEquals(c.owner.m_Transform, c))
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				c.destroyPending = true;
				var mb = c as MonoBehaviour;
				if (mb != null)
				{
					Retire(mb, true);
					Retire(mb, false);
				}
				if (c.owner != null)
					c.owner.components.Remove(c);
				c.destroyed = true;
			}
			else
				o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			var tree = new List<GameObject>();
			Collect(go, tree);
			foreach (var g in tree)
				g.destroyPending = true;
			foreach (bool disable in new[] { true, false })
				foreach (var g in tree)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour)
							Retire((MonoBehaviour)c, disable);
			var p = go.m_Transform.m_Parent;
			if (p != null)
				p.children.Remove(go.m_Transform);
			foreach (var g in tree)
			{
				g.destroyed = true;
				foreach (var c in g.components)
					c.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (var ch in go.m_Transform.children)
				Collect(ch.owner, tree);
		}

		// first pass: OnDisable; second pass: coroutines/invokes stopped, OnDestroy
		static void Retire(MonoBehaviour mb, bool disablePass)
		{
			if (mb.destroyed)
				return;
			if (disablePass)
			{
				if (mb.onEnableSent)
				{
					mb.onEnableSent = false;
					if (!mb.owner.isAsset)
						Send(mb, "OnDisable", null);
				}
				return;
			}
			StopCoroutines(mb, null);
			CancelInvokes(mb, null);
			if (mb.awoken && !mb.owner.isAsset)
				Send(mb, "OnDestroy", null);
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			tickers.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (!Object.Alive(mb) || mb.owner == null || mb.owner.isAsset || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (mb.owner == null ? "" : mb.owner.name) + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>which: null = all of mb's coroutines, a Coroutine, or the IEnumerator it was started with.</summary>
		internal static void StopCoroutines(MonoBehaviour mb, object which)
		{
			foreach (var co in coroutines)
				if (co.owner == mb && (which == null || which == co || which == co.routine))
					co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (FrameCount < co.resumeFrame)
				return false;
			switch (co.kind)
			{
				case Coroutine.NextFrame: return true;
				case Coroutine.Seconds: return Time.timeD >= co.resumeTime - 1e-6;
				case Coroutine.Poll: return co.waitFor is Coroutine ? ((Coroutine)co.waitFor).done : ((AsyncOperation)co.waitFor).isDone;
				default: return false;
			}
		}

		static void Resume(int kind, int serial)
		{
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.kind == kind && co.serial < serial)
					Advance(co);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack[co.stack.Count - 1];
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					ReportException(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!moved)
				{
					co.stack.RemoveAt(co.stack.Count - 1);
					if (co.stack.Count == 0)
						co.done = true;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Add((IEnumerator)y);
					continue;
				}
				co.resumeFrame = FrameCount + 1;
				co.waitFor = y;
				if (y is WaitForSeconds)
				{
					co.kind = Coroutine.Seconds;
					co.resumeTime = Time.timeD + ((WaitForSeconds)y).seconds;
				}
				else if (y is WaitForFixedUpdate)
				{
					co.kind = Coroutine.Fixed;
					co.serial = fixedSerial;
				}
				else if (y is WaitForEndOfFrame)
				{
					co.kind = Coroutine.EndOfFrame;
					co.serial = eofSerial;
				}
				else if (y is Coroutine || y is AsyncOperation)
					co.kind = Coroutine.Poll;
				else
					co.kind = Coroutine.NextFrame;
				return;
			}
		}

		// ---------------------------------------------------------------- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			if (Object.Alive(mb) && !mb.owner.isAsset)
				invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.timeD + Math.Max(0f, time), rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (var e in invokes)
				if (e.mb == mb && (name == null || e.name == name))
					e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			foreach (var e in invokes)
				if (!e.cancelled && e.mb == mb && (name == null || e.name == name))
					return true;
			return false;
		}

		static void RunInvokes()
		{
			var due = invokes.Where(e => !e.cancelled && e.due <= Time.timeD + 1e-6).OrderBy(e => e.due).ToArray();
			foreach (var e in due)
			{
				if (e.cancelled || !Object.Alive(e.mb))
					continue;
				if (e.rate < 0f)
					e.cancelled = true;
				else
					e.due += Math.Max(e.rate, 1e-4f);
				if (!Send(e.mb, e.name, null))
					Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
			}
		}

		// ---------------------------------------------------------------- scenes

		/// <summary>Single-mode load: roots that are not DontDestroyOnLoad or assets are destroyed (with messages).</summary>
		internal static void DestroyScene(Scene keep)
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.m_Transform.m_Parent == null && go.m_Scene != keep)
					DestroyNow(go);
		}

		internal static void SendLevelLoaded(int index)
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && !mb.owner.isAsset && mb.owner.activeInHierarchy)
					Send(mb, "OnLevelWasLoaded", index);
		}
	}
}
