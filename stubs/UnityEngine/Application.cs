// Stand-in for UnityEngine's Application, Time, Screen, Debug and Resources (Unity engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
		/// <summary>
		/// Nothing is opened: the URL is printed and recorded in EngineHost.openedUrls, whereas
		/// Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
			EngineHost.openedUrls.Add(url);
		}
	}

	public static class Time {
		internal static double _time, _sinceLevelLoad;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)_time; } }
		public static float timeSinceLevelLoad { get { return (float)_sinceLevelLoad; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		internal static int _w = 1280, _h = 720;
		public static int width { get { return _w; } }
		public static int height { get { return _h; } }
		public static float dpi { get { return 160; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(Str(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Str(message)); }
		public static void LogError(object message) {
			string s = Str(message);
			EngineHost.errors.Add(s);
			Console.WriteLine("Error: " + s);
		}
		/// <summary>
		/// The body is empty here, unlike Unity, which draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		static string Str(object m) { return m == null ? "Null" : m.ToString(); }
	}

	public static class Resources {
		internal static Dictionary<string, Object> table = new Dictionary<string, Object>();
		// Registered assets; an unregistered audio path gives a blank clip named after the file.
		public static Object Load(string path) {
			if (table.TryGetValue(path, out Object o)) return o;
			if (!path.StartsWith("Audio/")) return null;
			return table[path] = new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
		}
	}
}
