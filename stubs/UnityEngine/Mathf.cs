// Stand-in for UnityEngine's Mathf and Random (Unity engine is not here).
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;
		public const float Deg2Rad = PI / 180f;
		public const float Epsilon = float.Epsilon;
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		/// <summary>
		/// Values under 1 in size count as equal within 1e-6 here, a far wider margin than Unity's,
		/// whose tolerance shrinks with the values down to a few float.Epsilon.
		/// </summary>
		public static bool Approximately(float a, float b) { return Abs(a - b) <= 1e-6f * Max(1, Max(Abs(a), Abs(b))); }
	}

	public static class Random {
		static System.Random _rng = new System.Random();
		public static int seed { set { _rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float)_rng.NextDouble(); }
	}
}
