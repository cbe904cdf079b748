// Stand-in for UnityEngine's AudioSource, AudioClip and AudioRolloffMode (Unity engine is not here): nothing is heard, plays are recorded.
using System.Globalization;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		bool _playing;
		double _start;
		public AudioClip clip;
		public float volume = 1, pitch = 1, dopplerLevel = 1, minDistance = 1, maxDistance = 500;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;

		// Playing from Play until Pause/Stop or, not looping, until the clip's length has passed (real time).
		public bool isPlaying { get { return _playing && clip != null && (loop || EngineHost._real - _start < clip.length); } }
		public void Play() {
			_playing = true;
			_start = EngineHost._real;
			Played(clip, volume);
		}
		public void Pause() { _playing = false; }
		public void Stop() { _playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played(clip, volume * volumeScale); }
		internal override void Msg(string message) { if (message == "OnEnable" && playOnAwake && clip != null) Play(); }

		// EngineHost.playedClips entries: "name:volume".
		static void Played(AudioClip c, float v) {
			if (c != null) EngineHost.playedClips.Add(c.name + ":" + v.ToString("0.###", CultureInfo.InvariantCulture));
		}
	}

	public sealed class AudioClip : Object {
		internal float _length = 1;
		internal AudioClip() { }
		public float length { get { return _length; } }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
}
