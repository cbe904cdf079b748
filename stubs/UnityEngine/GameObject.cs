// Stand-in for UnityEngine's GameObject (Unity engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> _comps = new List<Component>();
		internal Transform _tr;
		internal int _state; // 0 inert until its scene is built, 1 live, 2 prefab
		internal bool _keep, _active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			_tr = new Transform { _go = this };
			_comps.Add(_tr);
			EngineHost.Register(this);
		}

		public Transform transform { get { return _tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (_tr._parent == null || _tr._parent._go.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value) {
			if (_active == value) return;
			_active = value;
			EngineHost.Refresh(this);
		}
		public void SetActiveRecursively(bool state) {
			EngineHost.Each(this, g => g._active = state);
			EngineHost.Refresh(this);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in _comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() {
			List<Component> l = new List<Component>();
			Collect(typeof(T), l, true);
			return l.Count > 0 ? (T)(object)l[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() {
			List<Component> l = new List<Component>();
			Collect(typeof(T), l, false);
			return l.ConvertAll(c => (T)(object)c).ToArray();
		}
		void Collect(Type t, List<Component> l, bool one) {
			if (!activeInHierarchy) return;
			foreach (Component c in _comps) if (t.IsInstanceOfType(c)) { l.Add(c); if (one) return; }
			foreach (Transform k in _tr._kids) { k._go.Collect(t, l, one); if (one && l.Count > 0) return; }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType, true);
			EngineHost.FillSerializable(c);
			c._go = this;
			_comps.Add(c);
			c.Refresh();
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { EngineHost.Send(this, methodName, null, false, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.Send(this, methodName, value, true, options, false); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { EngineHost.Send(this, methodName, parameter, true, options, true); }

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshRenderer>();
			// Only Sphere and Quad get their own collider types here and every other type gets a
			// BoxCollider, with no MeshFilter added; Unity adds a MeshFilter to each primitive and
			// gives Capsule and Cylinder a CapsuleCollider and Plane a MeshCollider.
			g.AddComponent(type == PrimitiveType.Sphere ? typeof(SphereCollider) : type == PrimitiveType.Quad ? typeof(MeshCollider) : typeof(BoxCollider));
			return g;
		}
		public static GameObject Find(string name) {
			string[] p = name.TrimStart('/').Split('/');
			foreach (GameObject g in EngineHost.objects) {
				if (g.name != p[0] || !g.activeInHierarchy || name.StartsWith("/") && g._tr._parent != null) continue;
				Transform t = p.Length == 1 ? g._tr : g._tr.Find(string.Join("/", p, 1, p.Length - 1));
				if (t != null && t._go.activeInHierarchy) return t._go;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			return EngineHost.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return EngineHost.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
