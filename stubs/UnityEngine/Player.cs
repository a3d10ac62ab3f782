// Stands in for the Unity engine's player loop: MonoBehaviour, coroutines and yield instructions, Invoke, SendMessage, and the host-facing StandInPlayer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _onEnabled, _started, _startQueued;
		internal readonly List<Coroutine> _routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StandInPlayer.StartCoroutine(this, routine); }

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _routines.ToArray()) c.Stop();
		}

		// Unity stops only coroutines started by name, which the game never does: nothing to stop
		public void StopCoroutine(string methodName) { }

		public void Invoke(string methodName, float time) { StandInPlayer.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StandInPlayer.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { StandInPlayer.CancelInvoke(this, methodName); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Yielding this resumes the coroutine on the next frame, as a yield of null does, because this
	/// player has no physics step; Unity resumes it after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always true, and progress always 1, in this stub; Unity reports whether the operation
		/// has actually finished and how far it has got.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal bool _done, _endOfFrame;
		internal int _readyFrame;
		internal float _resumeAt;
		internal object _waitOn;        // Coroutine, WWW or AsyncOperation
		internal Coroutine _parent;     // waiting on this one

		internal bool Ready
		{
			get
			{
				if (Time.frameCount < _readyFrame || Time.time < _resumeAt) return false;
				Coroutine c = _waitOn as Coroutine;
				if (c != null) return c._done;
				WWW w = _waitOn as WWW;
				return w == null || w.isDone;
			}
		}

		internal void Stop()
		{
			_done = true;
			_owner._routines.Remove(this);
		}
	}

	/// <summary>
	/// The host's handle on the stand-in engine (it plays the Unity player's part):
	///   Init(dataPath, playerPrefsFile)  sets Application.dataPath (Resources are read from dataPath + "/Resources")
	///                                    and the file PlayerPrefs live in (read now, written on each change).
	///   BeginScene() ... LoadScene()     objects made in between (new GameObject, AddComponent, Instantiate, including
	///                                    view files instantiated from Resources) stay dormant so the host can set their
	///                                    fields; LoadScene then runs every Awake (+OnEnable), then every Start. The engine
	///                                    starts in BeginScene state: objects made before the first LoadScene are dormant too.
	///   Frame(deltaTime)                 one frame: pending Starts, Update, Invokes, coroutines, LateUpdate,
	///                                    WaitForEndOfFrame coroutines, then the Destroys of the frame.
	///   QuitRequested                    set by Application.Quit(); the host then calls Shutdown().
	///   Shutdown()                       OnApplicationQuit on every live behaviour, then destroys every object and
	///                                    clears coroutines, invokes and the quit flag (back in BeginScene state).
	///   Roots                            the live root GameObjects, in creation order.
	///   SendMessage(go, name, arg)       delivers a message as SendMessage does (for taps and native callbacks).
	/// Logs (Debug.Log, uncaught exceptions) go to standard output and the RegisterLogCallback handler.
	/// </summary>
	public static class StandInPlayer
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<Animation> s_animations = new List<Animation>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static bool s_loading = true, s_endOfFrame;
		static int s_destroyedCount;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public float at, repeat;
		}

		public static bool QuitRequested { get; internal set; }

		public static void Init(string dataPath, string playerPrefsFile)
		{
			Application.s_dataPath = dataPath.Replace('\\', '/').TrimEnd('/');
			PlayerPrefs.Open(playerPrefsFile);
		}

		public static void BeginScene() { s_loading = true; }

		public static void LoadScene()
		{
			s_loading = false;
			var dormant = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			foreach (GameObject go in s_objects.ToArray())
				if (go.Alive && !go._live) { go._live = true; dormant.Add(go); }
			foreach (GameObject go in s_objects.ToArray())
				if (dormant.Contains(go) && (go._transform._parent == null || !dormant.Contains(go._transform._parent._go)) && go.activeInHierarchy) Activate(go);
			RunStarts();
		}

		public static GameObject[] Roots
		{
			get { return s_objects.FindAll(go => go.Alive && go._live && go._transform._parent == null).ToArray(); }
		}

		public static void SendMessage(GameObject go, string methodName, object value) { SendMessage(go, methodName, value, value != null); }

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			RunStarts();
			// Each frame has one Update pass and one LateUpdate pass, and FixedUpdate and OnGUI
			// are never called; the Unity player also runs those.
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb._started && Running(mb)) Call(mb, "Update");
			RunInvokes();
			foreach (Animation a in s_animations.ToArray()) a.Step(Time.deltaTime);
			RunCoroutines();
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb._started && Running(mb)) Call(mb, "LateUpdate");
			s_endOfFrame = true;
			RunCoroutines();
			s_endOfFrame = false;
			while (s_destroyQueue.Count > 0)
			{
				Object[] batch = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (s_destroyedCount > 0)
			{
				s_destroyedCount = 0;
				s_objects.RemoveAll(go => go._destroyed);
				s_behaviours.RemoveAll(mb => mb._destroyed);
			}
		}

		public static void Shutdown()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.Alive) Call(mb, "OnApplicationQuit");
			foreach (GameObject go in s_objects.ToArray())
				if (go._transform._parent == null) DestroyNow(go);
			s_objects.Clear(); s_behaviours.Clear(); s_startQueue.Clear(); s_coroutines.Clear();
			s_invokes.Clear(); s_destroyQueue.Clear(); s_animations.Clear();
			s_loading = true;
			QuitRequested = false;
		}

		internal static bool Running(MonoBehaviour mb) { return mb.Alive && mb._enabled && mb._go._live && mb._go.activeInHierarchy; }

		internal static void Register(GameObject go)
		{
			go._live = !s_loading;
			s_objects.Add(go);
		}

		// clones made by Instantiate join the scene and wake up
		internal static void Adopt(List<GameObject> made)
		{
			foreach (GameObject go in made) { go._asset = false; Register(go); }
			if (made[0]._live && made[0].activeInHierarchy) Activate(made[0]);
		}

		internal static List<GameObject> Subtree(GameObject root, bool includeInactive)
		{
			var list = new List<GameObject>();
			var stack = new Stack<GameObject>();
			stack.Push(root);
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				if (!go.Alive || (!includeInactive && !go._activeSelf && !ReferenceEquals(go, root))) continue;
				list.Add(go);
				for (int i = go._transform._children.Count - 1; i >= 0; i--) stack.Push(go._transform._children[i]._go);
			}
			return list;
		}

		// ---- lifecycle ----

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (!go._live || wasActive == go.activeInHierarchy) return;
			if (wasActive) Deactivate(go);
			else Activate(go);
		}

		static void Activate(GameObject root)
		{
			foreach (GameObject go in Subtree(root, false))
			{
				foreach (Component c in go._comps.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb != null && go.activeInHierarchy && go._live) Wake(mb);
				}
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.Alive) return;
			if (!mb._awoken)
			{
				mb._awoken = true;
				s_behaviours.Add(mb);
				Call(mb, "Awake");
			}
			if (mb._enabled && !mb._onEnabled && mb.Alive && mb._go.activeInHierarchy) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			mb._onEnabled = true;
			Call(mb, "OnEnable");
			if (!mb._started && !mb._startQueued) { mb._startQueued = true; s_startQueue.Add(mb); }
		}

		static void Deactivate(GameObject root)
		{
			foreach (GameObject go in Subtree(root, false))
			{
				foreach (Component c in go._comps.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null) continue;
					mb.StopAllCoroutines();
					if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable"); }
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.Alive || !mb._go._live || !mb._go.activeInHierarchy) return;
			if (mb._enabled) Wake(mb);
			else if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable"); }
		}

		static void RunStarts()
		{
			MonoBehaviour[] queue = s_startQueue.ToArray();
			s_startQueue.Clear();
			foreach (MonoBehaviour mb in queue)
			{
				mb._startQueued = false;
				if (mb._started || !mb._onEnabled || !Running(mb)) continue;
				mb._started = true;
				object r = Call(mb, "Start");
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (Object.IsNull(obj) || s_destroyQueue.Contains(obj)) return;
			s_destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp is Transform) { Debug.Write("Destroying the transform component is not allowed.", LogType.Error); return; }
			if (go != null)
			{
				if (go._live && go.activeInHierarchy) Deactivate(go);
				List<GameObject> all = Subtree(go, true);
				foreach (GameObject g in all)
					foreach (Component c in g._comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c)._awoken) Call((MonoBehaviour)c, "OnDestroy");
				if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
				foreach (GameObject g in all)
				{
					g._destroyed = true;
					foreach (Component c in g._comps) c._destroyed = true;
				}
				s_destroyedCount++;
			}
			else if (comp != null)
			{
				var mb = comp as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
					if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable"); }
					if (mb._awoken) Call(mb, "OnDestroy");
				}
				comp._go._comps.Remove(comp);
				comp._destroyed = true;
				s_destroyedCount++;
			}
			else obj._destroyed = true;
		}

		// ---- messages by name ----

		// methods of that name with at most one parameter, declared by the most-derived class that has one
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			MethodInfo[] found;
			if (s_methods.TryGetValue(key, out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				var list = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
				if (list.Count > 0) { found = list.ToArray(); break; }
			}
			return s_methods[key] = found;
		}

		// a lifecycle message: the parameterless method of that name; exceptions are logged
		static object Call(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name))
				if (m.GetParameters().Length == 0) return Invoke(mb, m, null);
			return null;
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasArg, bool requireReceiver = true)
		{
			bool received = false;
			foreach (Component c in go._comps.ToArray())
			{
				if (!c.Alive || !(c is MonoBehaviour)) continue;
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in Methods(c.GetType(), methodName))
				{
					if (m.GetParameters().Length == 0) none = m;
					else if (one == null || Accepts(m, value)) one = m;
				}
				MethodInfo call = hasArg ? (one != null && Accepts(one, value) ? one : none ?? one) : none ?? one;
				if (call == null) continue;
				received = true;
				object[] args = null;
				if (call.GetParameters().Length == 1)
				{
					Type pt = call.GetParameters()[0].ParameterType;
					args = new object[] { hasArg ? value : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
				}
				Invoke(c, call, args);
			}
			if (!received && requireReceiver)
				Debug.Write("SendMessage " + methodName + " has no receiver!", LogType.Error);
		}

		static bool Accepts(MethodInfo m, object value)
		{
			Type pt = m.GetParameters()[0].ParameterType;
			return value == null ? !pt.IsValueType : pt.IsInstanceOfType(value);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.Alive || !mb._go.activeInHierarchy)
			{
				Debug.Write("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!", LogType.Error);
				return null;
			}
			var co = new Coroutine { _owner = mb, _routine = routine };
			mb._routines.Add(co);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co._done) return;
			bool more;
			try { more = co._routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				co.Stop();
				return;
			}
			if (co._done) return;
			if (!more)
			{
				co.Stop();
				Coroutine parent = co._parent;
				if (parent != null && !parent._done && ReferenceEquals(parent._waitOn, co)) { parent._waitOn = null; Step(parent); }
				return;
			}
			object y = co._routine.Current;
			co._waitOn = null;
			co._endOfFrame = false;
			co._resumeAt = 0f;
			co._readyFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) co._resumeAt = Time.time + ((WaitForSeconds)y)._seconds;
			else if (y is WaitForEndOfFrame) { co._endOfFrame = true; co._readyFrame = s_endOfFrame ? Time.frameCount + 1 : Time.frameCount; }
			else if (y is IEnumerator) y = StartCoroutine(co._owner, (IEnumerator)y);
			if (y is Coroutine)
			{
				var child = (Coroutine)y;
				if (!child._done) { co._waitOn = child; child._parent = co; }
			}
			else if (y is WWW) co._waitOn = y;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co._done) continue;
				if (!co._owner.Alive || !co._owner._go.activeInHierarchy) { co.Stop(); continue; }
				if (co._endOfFrame == s_endOfFrame && co.Ready) Step(co);
			}
			s_coroutines.RemoveAll(c => c._done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { target = mb, name = name, at = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			s_invokes.RemoveAll(e => ReferenceEquals(e.target, mb) && e.name == name);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e)) continue;
				if (!e.target.Alive) { s_invokes.Remove(e); continue; }
				if (Time.time < e.at) continue;
				if (e.repeat > 0f) e.at += e.repeat;
				else s_invokes.Remove(e);
				MethodInfo m = Array.Find(Methods(e.target.GetType(), e.name), x => x.GetParameters().Length == 0);
				if (m == null) Debug.Write("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.", LogType.Error);
				else Invoke(e.target, m, null);
			}
		}

		internal static void AddAnimation(Animation a) { if (!s_animations.Contains(a)) s_animations.Add(a); }
		internal static void RemoveAnimation(Animation a) { s_animations.Remove(a); }
	}
}
