// Stand-in for UnityEngine's Input, Touch, TouchPhase and KeyCode (Unity engine is not here).
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static Dictionary<string, float> _axes = new Dictionary<string, float>();
		internal static Dictionary<string, int> _down = new Dictionary<string, int>();
		internal static Touch[] _touches = new Touch[0];

		static bool Down(string k) { return _down.TryGetValue(k, out int f) && f == EngineHost.frame; }
		/// <summary>
		/// A button pressed through the host always comes up one frame after going down; Unity
		/// reports the real release.
		/// </summary>
		static bool Up(string k) { return _down.TryGetValue(k, out int f) && f + 1 == EngineHost.frame; }
		public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButtonDown(string buttonName) { return Down("b" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return Up("b" + buttonName); }
		public static bool GetKeyDown(KeyCode key) { return Down("k" + key); }
		public static bool GetMouseButtonDown(int button) { return Down("m" + button); }
		public static string[] GetJoystickNames() { return (string[])EngineHost.joystickNames.Clone(); }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>
	/// Unity's Stationary = 2 is not defined here.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

	public enum KeyCode { P = 112 }
}
