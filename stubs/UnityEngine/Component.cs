// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and coroutine types (Unity engine is not here).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject _go;

		public override string name { get { return _go.name; } set { _go.name = value; } }
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go._tr; } }
		public Renderer renderer { get { return _go.renderer; } }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
		/// <summary>
		/// Strings are only compared: a tag that is not defined just gives false here, whereas
		/// Unity logs an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return _go.tag == tag; }
		public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _go.SendMessage(methodName, value, options); }

		// Live, not being destroyed, active in hierarchy.
		internal bool Act { get { return _go._state == 1 && !_dying && !_go._dying && _go.activeInHierarchy; } }
		internal virtual void Refresh() { }
	}

	public class Behaviour : Component {
		internal bool _enabled = true, _awoken, _on;

		public bool enabled {
			get { return _enabled; }
			set { if (_enabled != value) { _enabled = value; Refresh(); } }
		}

		// Awake once when first live and active; OnEnable/OnDisable as (active && enabled) changes.
		internal override void Refresh() {
			if (!Act) {
				if (_on) { _on = false; Msg("OnDisable"); }
				return;
			}
			if (!_awoken) {
				_awoken = true;
				Msg("Awake");
				if (!Act) return;
			}
			if (_enabled != _on) { _on = _enabled; Msg(_on ? "OnEnable" : "OnDisable"); }
		}
		internal virtual void Msg(string message) { }
	}

	public class MonoBehaviour : Behaviour {
		internal bool _started;

		internal override void Msg(string message) {
			if (message == "OnEnable" && !_started) EngineHost.starts.Add(this);
			EngineHost.Call(this, message, null, false);
		}
		internal override void Refresh() {
			base.Refresh();
			if (!Act) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCo(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Array.Find(EngineHost.Methods(GetType(), methodName), x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType));
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.StartCo(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		public void StopCoroutine(string methodName) { EngineHost.StopCo(c => (object)c.mb == this && c.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { EngineHost.StopCo(c => (object)c.mb == this && c.e == routine); }
		public void StopAllCoroutines() { EngineHost.StopCo(c => (object)c.mb == this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add(new EngineHost.Inv { mb = this, m = methodName, next = Time._time + time, rate = repeatRate });
		}
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => (object)i.mb == this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => (object)i.mb == this && i.m == methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float t;
		public WaitForSeconds(float seconds) { t = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour mb;
		internal IEnumerator e;
		internal string name;
		internal bool done, eof;
		internal int frame;
		internal double until = -1;
		internal Coroutine wait;
		internal Coroutine() { }
	}
}
