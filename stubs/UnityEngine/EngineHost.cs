// Stand-in for the Unity player's own part: the frame loop, scenes, prefabs and the host API the console start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static partial class EngineHost {
		public static float frameTime = 0.02f;
		public static int frame;
		public static bool quitRequested;
		public static List<string> errors = new List<string>(), openedUrls = new List<string>(), playedClips = new List<string>();
		public static Action<string> onSceneLoading, sceneLoader;
		public static string[] joystickNames = new string[0];
		public static Vector3 mousePosition;
		public static float realTime { get { return (float)_real; } }

		internal static double _real;
		internal static List<GameObject> objects = new List<GameObject>(), pending = new List<GameObject>();
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object o, double t)> destroyQueue = new List<(Object, double)>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static string pendingLevel;
		static int _building;
		static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
		const double Eps = 1e-5;

		internal class Inv {
			public MonoBehaviour mb;
			public string m;
			public double next;
			public float rate;
		}

		// ---- host API ----
		public static void Step() {
			frame++;
			// Each frame advances scaled time by exactly frameTime times timeScale (0.02 s by
			// default, 0.01 s at timeScale 0.5), unlike Unity, where deltaTime follows the
			// measured length of the frame; realTime below likewise moves by frameTime per frame
			// instead of by the wall clock.
			Time.deltaTime = frameTime * Time.timeScale;
			Time._time += Time.deltaTime;
			Time._sinceLevelLoad += Time.deltaTime;
			_real += frameTime;
			Action[] acts = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in acts) {
				try { a(); } catch (Exception x) { Report(x); }
			}
			for (int i = 0; i < starts.Count; i++) {
				MonoBehaviour mb = starts[i];
				if (!mb._started && mb._on && mb.Act) { mb._started = true; Call(mb, "Start", null, false); }
			}
			starts.Clear();
			// Physics steps once per frame here, before Update, and no FixedUpdate pass is ever
			// sent; Unity steps physics on its own fixed timestep, which can run zero or several
			// times in one frame.
			Physics2D.Step();
			Pass("Update");
			foreach (Inv i in invokes.ToArray()) {
				if (!invokes.Contains(i) || Time._time < i.next - Eps) continue;
				if (i.rate > 0) i.next += i.rate; else invokes.Remove(i);
				Call(i.mb, i.m, null, false);
			}
			RunCoroutines(false);
			Pass("LateUpdate");
			// Only Camera.main decides visibility here, by the renderer's position alone; Unity
			// sends these messages when any camera starts or stops rendering the renderer.
			Visibility();
			RunCoroutines(true);
			Sweep();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		// The end of the frame: what was destroyed goes (objects destroyed while a scene loads never Start).
		static void Sweep() {
			for (int i = 0; i < destroyQueue.Count; i++) {
				if (destroyQueue[i].t > Time._time + Eps) continue;
				Object o = destroyQueue[i].o;
				destroyQueue.RemoveAt(i--);
				Kill(o);
			}
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds / frameTime); n > 0 && !quitRequested; n--) Step();
		}

		public static void NextFrame(Action action) { nextFrame.Add(action); }

		public static void SendToAll(string method, object arg) {
			foreach (GameObject g in objects.ToArray()) Deliver(g, method, arg, true, false);
		}

		// Objects made while build runs stay inert; then all come alive in creation order.
		public static void BuildScene(Action build) {
			_building++;
			try { build(); } finally { _building--; }
			if (_building > 0) return;
			GameObject[] list = pending.ToArray();
			pending.Clear();
			foreach (GameObject g in list) { g._state = 1; objects.Add(g); }
			foreach (GameObject g in list)
				if (!g._dead) foreach (Component c in g._comps.ToArray()) c.Refresh();
		}

		// Loads a scene now (Application.LoadLevel does this at the end of the frame).
		public static void LoadScene(string name) {
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray()) if (!g._dead && g._tr._parent == null && !g._keep) Kill(g);
			destroyQueue.RemoveAll(d => d.o._dead);
			Application.loadedLevelName = name;
			Time._sinceLevelLoad = 0;
			onSceneLoading?.Invoke(name);
			BuildScene(() => sceneLoader?.Invoke(name));
			// OnLevelWasLoaded always gets 0 here, while Unity passes the loaded level's index.
			SendToAll("OnLevelWasLoaded", 0);
			Sweep();
		}

		// A prefab: outside the scene, never gets messages; a parent puts it under another prefab at local origin.
		public static GameObject Prefab(string name) { return Prefab(name, null); }
		public static GameObject Prefab(string name, GameObject parent) {
			GameObject g = new GameObject(name);
			objects.Remove(g);
			pending.Remove(g);
			g._state = 2;
			if (parent != null) { g._tr._parent = parent._tr; parent._tr._kids.Add(g._tr); }
			return g;
		}

		public static void RegisterResource(string path, Object asset) { Resources.table[path] = asset; }
		public static Sprite CreateSprite(string name) { return new Sprite { name = name }; }
		public static AudioClip CreateClip(string name, float length) { return new AudioClip { name = name, _length = length }; }
		public static void SetScreen(int width, int height) { Screen._w = width; Screen._h = height; }
		public static void SetAxis(string name, float value) { Input._axes[name] = value; }
		// Down on the next frame, up on the frame after.
		public static void PressButton(string name) { Input._down["b" + name] = frame + 1; }
		public static void PressKey(KeyCode key) { Input._down["k" + key] = frame + 1; }
		public static void PressMouseButton(int button) { Input._down["m" + button] = frame + 1; }
		public static void SetTouches(params Touch[] touches) { Input._touches = touches ?? new Touch[0]; }

		public static void Quit() {
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			quitRequested = true;
		}

		public static void Reset() {
			for (int n = 0; n < 3 && objects.Count > 0; n++)
				foreach (GameObject g in objects.ToArray()) if (!g._dead && g._tr._parent == null) Kill(g);
			foreach (GameObject g in objects) g._dead = true;
			foreach (GameObject g in pending) g._dead = true;
			objects.Clear(); pending.Clear(); starts.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear(); nextFrame.Clear();
			errors.Clear(); openedUrls.Clear(); playedClips.Clear(); Resources.table.Clear();
			Input._axes.Clear(); Input._down.Clear(); Input._touches = new Touch[0];
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
			Time._time = Time._sinceLevelLoad = _real = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			frame = _building = 0;
			Application.loadedLevelName = "";
			pendingLevel = null;
			quitRequested = false;
			Physics2D.ResetState();
			PlayerPrefs._d = null;
			ResetServices();
		}

		// ---- objects ----
		internal static void Register(GameObject g) {
			if (_building > 0) pending.Add(g);
			else { g._state = 1; objects.Add(g); }
		}

		internal static void Each(GameObject g, Action<GameObject> f) {
			f(g);
			foreach (Transform k in g._tr._kids.ToArray()) Each(k._go, f);
		}

		internal static void Refresh(GameObject g) {
			if (g._state != 1) return;
			foreach (Component c in g._comps.ToArray()) c.Refresh();
			foreach (Transform k in g._tr._kids.ToArray()) Refresh(k._go);
		}

		internal static void Reparented(GameObject g) {
			GameObject p = g._tr._parent?._go;
			if (p != null && p._state == 2 && g._state != 2) Each(g, x => { objects.Remove(x); pending.Remove(x); x._state = 2; });
			else Refresh(g);
		}

		static void Kill(Object o) {
			if (o._dead) return;
			if (o is GameObject g) {
				Each(g, x => x._dying = true);
				Each(g, x => { foreach (Component c in x._comps.ToArray()) c.Refresh(); });
				Each(g, x => {
					foreach (Component c in x._comps.ToArray()) Gone(c);
					x._dead = true;
					objects.Remove(x);
					pending.Remove(x);
				});
				g._tr._parent?._kids.Remove(g._tr);
			} else if (o is Component c && !(c is Transform)) {
				c._dying = true;
				c.Refresh();
				Gone(c);
				c._go._comps.Remove(c);
			}
		}

		static void Gone(Component c) {
			if (c is MonoBehaviour mb && mb._awoken && c._go._state == 1) Call(mb, "OnDestroy", null, false);
			c._dead = true;
			invokes.RemoveAll(i => (object)i.mb == c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion rot) {
			GameObject src = original as GameObject ?? ((Component)original)._go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> comps = new List<Component>();
			GameObject copy = CopyTree(src, map, comps);
			foreach (Component c in comps) {
				Component n = (Component)map[c];
				if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
				CopyFields(c, n, map);
			}
			copy.name = src.name + "(Clone)";
			copy._tr._lp = pos ?? src._tr.position;
			copy._tr._lr = pos == null ? src._tr.rotation : rot;
			if (copy._state == 1) Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<object, object> map, List<Component> comps) {
			GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer, _active = s._active };
			map[s] = g;
			map[s._tr] = g._tr;
			g._tr._lp = s._tr._lp;
			g._tr._lr = s._tr._lr;
			g._tr._ls = s._tr._ls;
			foreach (Component c in s._comps) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._go = g;
				g._comps.Add(n);
				map[c] = n;
				comps.Add(c);
			}
			foreach (Transform k in s._tr._kids) {
				Transform t = CopyTree(k._go, map, comps)._tr;
				t._parent = g._tr;
				g._tr._kids.Add(t);
			}
			return g;
		}

		static readonly Type[] _stops = { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		// The stand-ins' own types: all state; the game's types: what Unity serializes (public or [SerializeField]).
		static void CopyFields(object s, object d, Dictionary<object, object> map) {
			for (Type t = s.GetType(); Array.IndexOf(_stops, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (Own(t) ? !typeof(Delegate).IsAssignableFrom(f.FieldType)
						: !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serial(f.FieldType)))
						f.SetValue(d, CopyVal(f.GetValue(s), map));
		}

		// As Unity's serializer does, a serialized field of a [Serializable] class is never null.
		internal static void FillSerializable(object o) {
			for (Type t = o.GetType(); Array.IndexOf(_stops, t) < 0 && !Own(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && f.GetValue(o) == null && f.FieldType.IsClass && f.FieldType != typeof(string)
						&& !f.FieldType.IsArray && !f.FieldType.IsGenericType && !typeof(Object).IsAssignableFrom(f.FieldType) && Serial(f.FieldType))
						f.SetValue(o, Activator.CreateInstance(f.FieldType, true));
		}

		static bool Own(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool Serial(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 && Serial(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serial(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Own(t) && t.IsValueType
				|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly;
		}

		static object CopyVal(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyVal(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(CopyVal(x, map));
				return n;
			}
			if (t.IsPrimitive || t.IsEnum || t.Assembly == typeof(object).Assembly || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, map);
			return c;
		}

		// ---- messages ----
		internal static void Send(GameObject g, string m, object arg, bool hasArg, SendMessageOptions o, bool down) {
			if (!Deliver(g, m, arg, hasArg, down) && o == SendMessageOptions.RequireReceiver && g._state == 1 && g.activeInHierarchy)
				Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		// Inactive, inert and prefab objects get no messages.
		static bool Deliver(GameObject g, string m, object arg, bool hasArg, bool down) {
			if (g._state != 1 || g._dead || !g.activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in g._comps.ToArray()) if (c is MonoBehaviour mb && !mb._dead) got |= Call(mb, m, arg, hasArg);
			if (down) foreach (Transform k in g._tr._kids.ToArray()) got |= Deliver(k._go, m, arg, hasArg, true);
			return got;
		}

		internal static bool Call(MonoBehaviour mb, string m, object arg, bool hasArg) {
			MethodInfo[] ms = Methods(mb.GetType(), m);
			if (ms.Length == 0) return false;
			MethodInfo pick = hasArg ? Array.Find(ms, x => x.GetParameters().Length == 1 && Fits(arg, x.GetParameters()[0].ParameterType)) : null;
			if (pick == null) pick = Array.Find(ms, x => x.GetParameters().Length == 0);
			if (pick == null) { Debug.LogError("SendMessage " + m + ": argument type mismatch"); return true; }
			try {
				if (pick.Invoke(mb, pick.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e) StartCo(mb, e, null);
			} catch (TargetInvocationException x) { Report(x.InnerException); }
			return true;
		}

		static bool Fits(object arg, Type t) { return arg == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(arg); }

		// Methods by name with at most one parameter, any visibility, derived classes first (cached).
		internal static MethodInfo[] Methods(Type t, string name) {
			if (_methods.TryGetValue((t, name), out MethodInfo[] r)) return r;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type b = t; b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) l.Add(mi);
			return _methods[(t, name)] = l.ToArray();
		}

		static void Report(Exception x) {
			string at = x.StackTrace?.Split('\n')[0].Trim();
			Debug.LogError(x.GetType().Name + ": " + x.Message + (at != null ? "\n  " + at : ""));
		}

		static void Pass(string m) {
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g._comps.ToArray())
					if (c is MonoBehaviour mb && mb._started && mb._on && mb.Act) Call(mb, m, null, false);
		}

		static void Visibility() {
			Camera cam = Camera.main;
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g._comps.ToArray())
					if (c is Renderer r) {
						bool v = cam != null && r.enabled && g.activeInHierarchy && cam.Sees(r.transform.position);
						if (v != r._vis) { r._vis = v; Deliver(g, v ? "OnBecameVisible" : "OnBecameInvisible", null, false, false); }
					}
		}

		// ---- coroutines ----
		internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator e, string name) {
			if (!mb.Act) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mb = mb, e = e, name = name };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCo(Predicate<Coroutine> p) {
			foreach (Coroutine c in coroutines) if (p(c)) c.done = true;
		}

		static void Advance(Coroutine c) {
			object y;
			try {
				if (!c.e.MoveNext()) { Finish(c); return; }
				y = c.e.Current;
			} catch (Exception x) { Report(x); Finish(c); return; }
			c.frame = frame;
			c.eof = y is WaitForEndOfFrame;
			c.until = y is WaitForSeconds w ? Time._time + w.t : -1;
			c.wait = y as Coroutine ?? (y is IEnumerator ie ? StartCo(c.mb, ie, null) : null);
		}

		// A coroutine waiting on a finished one resumes at once.
		static void Finish(Coroutine c) {
			c.done = true;
			foreach (Coroutine p in coroutines.ToArray()) if (!p.done && p.wait == c && p.frame < frame) Advance(p);
		}

		static void RunCoroutines(bool eof) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.eof != eof) continue;
				if (!eof && (c.frame >= frame || c.wait != null && !c.wait.done || Time._time < c.until - Eps)) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
