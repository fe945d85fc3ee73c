// Engine stand-in (not Unity): the host's side of the engine (EngineHost) and the frame loop behind it (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// what a host program or a test calls to run the game: frames, input, assets, seed, reset
	public static class EngineHost
	{
		// every exception a game message threw (logged and skipped, as the engine does)
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Reset()
		{
			Engine.Reset();
			Resources.s_Assets.Clear();
			Input.Reset();
			Time.Reset();
			Screen.width = 1024; Screen.height = 768;
			Random.InitState(0);
			Exceptions.Clear();
			if (Restarted != null) Restarted();
		}
		// the host's own reset after the engine's (a test host puts the game's statics back, as a new run would)
		public static event System.Action Restarted;
		public static void Frame(float dt = 0.02f) { Engine.Frame(dt); }
		public static void Frames(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Engine.Frame(dt); }
		public static void SetMouse(Vector3 screenPos) { Input.s_MousePosition = screenPos; }
		public static void SetButton(int button, bool down) { Input.s_Buttons[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.s_Keys.Add(key); else Input.s_Keys.Remove(key); }
		public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }
		// what Resources.Load(path) returns; a GameObject registered here becomes an asset (a prefab, not in the scene)
		public static void Register(string resourcesPath, Object asset)
		{
			GameObject go = asset is Component ? ((Component)asset).gameObject : asset as GameObject;
			if (go != null) { go.m_IsAsset = true; Engine.RefreshTree(go); }
			Resources.s_Assets[resourcesPath] = asset;
		}
	}

	static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		class InvokeEntry { public MonoBehaviour owner; public string name; public float time; }
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static GameObject s_MouseOver, s_MouseDown;

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> l = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects) if (go.InScene) l.Add(go);
			return l;
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			(Type, string, bool) key = (type, name, withArg);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					else if (n == 1 && one == null) one = m;
				}
			found = withArg ? (one ?? zero) : (zero ?? one);
			s_Methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour b, MethodInfo m, object arg)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
					args = new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				Report(e);
				return null;
			}
		}
		internal static void Report(Exception e)
		{
			EngineHost.Exceptions.Add(e);
			Console.Error.WriteLine(e.ToString());
		}

		// a life-cycle message; Start may be a coroutine
		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return;
			IEnumerator e = Call(b, m, null) as IEnumerator;
			if (e != null && !b.m_Destroyed) StartCoroutine(b, e, name);
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, arg != null);
				if (m == null) continue;
				any = true;
				Call(b, m, arg);
			}
			return any;
		}

		// ---- activation: Awake once when first active, OnEnable / OnDisable on change ----
		internal static void Refresh(Behaviour beh)
		{
			MonoBehaviour b = beh as MonoBehaviour;
			if (b == null || b.m_Destroyed) return;
			GameObject go = b.m_GameObject;
			bool act = go.InScene && go.activeInHierarchy;
			if (act && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Message(b, "Awake");
				if (b.m_Destroyed) return;
				act = go.InScene && go.activeInHierarchy;
			}
			bool on = act && b.m_Enabled;
			if (on != b.m_IsOn)
			{
				b.m_IsOn = on;
				Message(b, on ? "OnEnable" : "OnDisable");
			}
			if (!act) StopCoroutines(b, null);
		}
		internal static void RefreshTree(GameObject go)
		{
			if (go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is Behaviour) Refresh((Behaviour)c);
			foreach (Transform t in go.transform.m_Children.ToArray()) RefreshTree(t.m_GameObject);
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o, float t)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(o, t > 0f ? Time.time + t : -1f));
		}
		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				DisableTree(go);
				go.transform.SetParentRaw(null);
				MarkTree(go);
			}
			else if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) Finish(b);
				c.m_GameObject.m_Components.Remove(c);
				c.OnDestroyNow();
				Forget(c);
			}
			else o.OnDestroyNow();
		}
		static void Finish(MonoBehaviour b)
		{
			if (b.m_Destroyed) return;
			if (b.m_IsOn) { b.m_IsOn = false; Message(b, "OnDisable"); }
			if (b.m_Awoken) { b.m_Awoken = false; Message(b, "OnDestroy"); }
		}
		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Finish((MonoBehaviour)c);
			foreach (Transform t in go.transform.m_Children.ToArray()) DisableTree(t.m_GameObject);
		}
		static void MarkTree(GameObject go)
		{
			foreach (Transform t in go.transform.m_Children.ToArray()) MarkTree(t.m_GameObject);
			foreach (Component c in go.m_Components) { c.OnDestroyNow(); Forget(c); }
			go.OnDestroyNow();
			s_Objects.Remove(go);
		}
		static void Forget(Component c)
		{
			Camera cam = c as Camera;
			if (cam != null) Camera.s_All.Remove(cam);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			StopCoroutines(b, null);
			s_Invokes.RemoveAll(i => i.owner == b);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner; co.m_Routine = routine; co.m_MethodName = name;
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			while (true)
			{
				if (co.m_Done) return;
				bool more;
				try { more = co.m_Routine.MoveNext(); }
				catch (Exception e) { Report(e); more = false; }
				if (co.m_Done) return;
				if (!more) { End(co); return; }
				object y = co.m_Routine.Current;
				co.m_WaitFor = null; co.m_WaitUntil = -1f; co.m_WaitFrame = Time.frameCount;
				WaitForSeconds ws = y as WaitForSeconds;
				Coroutine c = y as Coroutine;
				IEnumerator ie = y as IEnumerator;
				if (ws != null) co.m_WaitUntil = Time.time + ws.m_Seconds;
				else if (ie != null) c = StartCoroutine(co.m_Owner, ie, null);
				// Any yielded value that is not a WaitForSeconds, a Coroutine or an IEnumerator
				// only waits until the next frame in this stub, whereas Unity's WaitForEndOfFrame,
				// for example, resumes later in the same frame.
				if (c != null)
				{
					if (c.m_Done) continue;
					co.m_WaitFor = c;
					c.m_Parent = co;
				}
				return;
			}
		}
		static void End(Coroutine co)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
			Coroutine p = co.m_Parent;
			if (p != null && !p.m_Done && p.m_WaitFor == co) { p.m_WaitFor = null; Step(p); }
		}
		internal static void StopCoroutines(MonoBehaviour b, string name)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.m_Owner == b && (name == null || co.m_MethodName == name)) { co.m_Done = true; s_Coroutines.Remove(co); }
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
				if (co.m_WaitFor != null) continue;
				if (co.m_WaitUntil >= 0f ? Time.time >= co.m_WaitUntil : Time.frameCount > co.m_WaitFrame) Step(co);
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour b, string name, float t)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = b; e.name = name; e.time = Time.time + t;
			s_Invokes.Add(e);
		}
		internal static bool IsInvoking(MonoBehaviour b, string name)
		{
			foreach (InvokeEntry e in s_Invokes) if (e.owner == b && (name == null || e.name == name)) return true;
			return false;
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || e.time > Time.time) continue;
				s_Invokes.Remove(e);
				if (e.owner.m_Destroyed) continue;
				MethodInfo m = FindMethod(e.owner.GetType(), e.name, false);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called."); continue; }
				Call(e.owner, m, null);
			}
		}

		// ---- the frame ----
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.m_IsOn && !b.m_Destroyed) l.Add(b);
				}
			return l;
		}

		/// <summary>
		/// One call runs one whole frame in this order, and no FixedUpdate is ever sent here, while
		/// Unity calls FixedUpdate on its own fixed timestep.
		/// </summary>
		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour b in Running())
				if (!b.m_Started && b.m_IsOn && !b.m_Destroyed) { b.m_Started = true; Message(b, "Start"); }
			MouseEvents();
			foreach (MonoBehaviour b in Running())
			{
				if (!b.m_IsOn || b.m_Destroyed) continue;
				if (!b.m_Started) { b.m_Started = true; Message(b, "Start"); if (!b.m_IsOn || b.m_Destroyed) continue; }
				Message(b, "Update");
			}
			RunCoroutines();
			RunInvokes();
			foreach (MonoBehaviour b in Running())
				if (b.m_Started && b.m_IsOn && !b.m_Destroyed) Message(b, "LateUpdate");
			// OnGUI is sent only once per frame here, whereas Unity calls it several times a
			// frame, once per GUI event such as layout and repaint.
			foreach (MonoBehaviour b in Running())
				if (b.m_Started && b.m_IsOn && !b.m_Destroyed) Message(b, "OnGUI");
			RunDestroyQueue();
			Input.EndFrame();
		}

		static void RunDestroyQueue()
		{
			List<KeyValuePair<Object, float>> due = s_DestroyQueue.FindAll(p => p.Value <= Time.time);
			s_DestroyQueue.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
		}

		// OnMouse* messages: the object under the mouse, by a ray of the main camera through the mouse position
		static void MouseEvents()
		{
			GameObject hit = null;
			Camera cam = Camera.main;
			// a camera drawn over the main one (higher depth) takes the mouse first, as in the engine
			List<Camera> cams = Camera.s_All.FindAll(c => cam != null && c.m_Depth > cam.m_Depth && !c.m_Destroyed && c.m_Enabled
				&& c.gameObject.InScene && c.gameObject.activeInHierarchy);
			cams.Sort((a, b) => b.m_Depth.CompareTo(a.m_Depth));
			cams.Add(cam);
			foreach (Camera c in cams)
			{
				RaycastHit h;
				if (c != null && hit == null && Physics.Raycast(c.ScreenPointToRay(Input.mousePosition), out h, Mathf.Infinity, Physics.DefaultRaycastLayers))
					hit = h.collider.gameObject;
			}
			if (s_MouseOver != hit)
			{
				if (s_MouseOver != null) Send(s_MouseOver, "OnMouseExit", null);
				s_MouseOver = hit;
				if (hit != null) Send(hit, "OnMouseEnter", null);
			}
			if (hit != null) Send(hit, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0) && hit != null) { s_MouseDown = hit; Send(hit, "OnMouseDown", null); }
			if (s_MouseDown != null && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)) Send(s_MouseDown, "OnMouseDrag", null);
			if (Input.GetMouseButtonUp(0) && s_MouseDown != null)
			{
				GameObject d = s_MouseDown;
				s_MouseDown = null;
				Send(d, "OnMouseUp", null);
				if (d == hit) Send(d, "OnMouseUpAsButton", null);
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) DestroyNow(go);
			s_Objects.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			Camera.s_All.Clear();
			s_MouseOver = null; s_MouseDown = null;
		}
	}
}
