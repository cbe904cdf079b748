// Stand-in for UnityEngine's Animation, AnimationCurve, Keyframe, WrapMode and ParticleSystem (Unity engine is not here): state only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A clip plays nothing, but the events the host gave it (EngineHost.SetClip) are sent as messages to
	// the object when the playing clip reaches their time; the host's clip plays automatically when enabled.
	public class Animation : Behaviour {
		internal string _clip, _auto;
		internal List<(string clip, float time, string function)> _events = new List<(string, float, string)>();
		[NonSerialized] bool _playing, _ticking;
		[NonSerialized] float _t;
		public bool isPlaying { get { return _playing; } }
		public bool Play(string animation) {
			_clip = animation;
			_playing = true;
			_t = 0;
			if (!_ticking && _events.Exists(e => e.clip == animation)) { _ticking = true; EngineHost.NextFrame(Tick); }
			return true;
		}
		public void Stop() { _playing = false; }
		internal override void Msg(string message) { if (message == "OnEnable" && _auto != null) Play(_auto); }

		void Tick() {
			float from = _t;
			_t += Time.deltaTime;
			_ticking = _playing && Act && enabled && _events.Exists(e => e.clip == _clip && e.time >= from);
			if (!_ticking) return;
			foreach (var e in _events.FindAll(e => e.clip == _clip && e.time >= from && e.time < _t)) gameObject.SendMessage(e.function, SendMessageOptions.RequireReceiver);
			EngineHost.NextFrame(Tick);
		}
	}

	public static partial class EngineHost {
		// The animation's clip (Unity's Play Automatically) with its events: (time in seconds, function).
		public static void SetClip(Animation animation, string clip, params (float time, string function)[] events) {
			animation._auto = clip;
			foreach (var e in events) animation._events.Add((clip, e.time, e.function));
		}
	}

	// Linear between keys; clamped outside them unless the wrap mode is Loop.
	[Serializable]
	public class AnimationCurve {
		internal Keyframe[] _keys;
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve() : this(null) { }
		public AnimationCurve(params Keyframe[] keys) { _keys = keys ?? new Keyframe[0]; }

		public float Evaluate(float time) {
			if (_keys.Length == 0) return 0;
			Keyframe a = _keys[0], b = _keys[_keys.Length - 1];
			float len = b.time - a.time;
			if (len > 0 && (time < a.time && preWrapMode == WrapMode.Loop || time > b.time && postWrapMode == WrapMode.Loop))
				time = a.time + ((time - a.time) % len + len) % len;
			if (time <= a.time) return a.value;
			for (int i = 1; i < _keys.Length; i++) {
				Keyframe k = _keys[i], p = _keys[i - 1];
				if (time <= k.time) return k.time == p.time ? k.value : p.value + (k.value - p.value) * (time - p.time) / (k.time - p.time);
			}
			return b.value;
		}
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public enum WrapMode { Default = 0, Loop = 2 }

	public class ParticleSystem : Component {
		bool _playing;
		public bool enableEmission = true;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return _playing; } }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}
}
