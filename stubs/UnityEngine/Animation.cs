// Stand-in for UnityEngine's Animation, AnimationCurve, Keyframe, WrapMode and ParticleSystem (Unity engine is not here): state only.
using System;

namespace UnityEngine {
	public class Animation : Behaviour {
		internal string _clip;
		bool _playing;
		public bool isPlaying { get { return _playing; } }
		public bool Play(string animation) {
			_clip = animation;
			_playing = true;
			return true;
		}
		public void Stop() { _playing = false; }
	}

	// Linear between keys; clamped outside them unless the wrap mode is Loop.
	[Serializable]
	public class AnimationCurve {
		internal Keyframe[] _keys;
		public WrapMode preWrapMode, postWrapMode;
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
