// Stand-in for UnityEngine's Object base class (Unity engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int _ids;
		readonly int _id = ++_ids;
		internal bool _dead, _dying;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Gone(Object o) { return (object)o == null || o._dead; }
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (!Gone(obj)) EngineHost.destroyQueue.Add((obj, Time._time + t)); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?._go;
			// Child objects are marked too; Unity applies this only to root objects and warns
			// otherwise.
			if (g != null) g._keep = true;
		}

		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> l = new List<Object>();
			foreach (GameObject g in EngineHost.objects) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g._comps) if (type.IsInstanceOfType(c)) l.Add(c);
			}
			Object[] a = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, l.Count) : new Object[l.Count];
			l.CopyTo(a);
			return a;
		}
	}
}
