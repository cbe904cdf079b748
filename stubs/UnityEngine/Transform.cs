// Stand-in for UnityEngine's Transform (Unity engine is not here).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> _kids = new List<Transform>();
		internal Vector3 _lp, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }
		/// <summary>
		/// Parent scales are multiplied axis by axis, ignoring rotation, whereas Unity derives
		/// lossyScale from the world matrix, so rotated parents give other results there.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }
		public Quaternion rotation {
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 position {
			get { return _parent == null ? _lp : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _lp); }
			set { _lp = _parent == null ? value : Div(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return _kids.Count; } }
		public Transform GetChild(int index) { return _kids[index]; }

		// Keeps the world position, rotation and scale, as Unity does.
		public Transform parent {
			get { return _parent; }
			set {
				if ((object)value == _parent) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (_parent != null) _parent._kids.Remove(this);
				_parent = value;
				if (value != null) value._kids.Add(this);
				position = p;
				rotation = r;
				_ls = value == null ? s : Div(s, value.lossyScale);
				EngineHost.Reparented(_go);
			}
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(Vector3 translation, Space relativeTo) {
			if (relativeTo == Space.World) position += translation; else Translate(translation);
		}
		public Transform Find(string name) {
			Transform t = this;
			foreach (string s in name.Split('/')) {
				t = t._kids.Find(k => k._go.name == s);
				if ((object)t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
		static float D(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
