// Stand-in for UnityEngine's 2D physics: LayerMask, Collider2D and its shapes, RaycastHit2D, Physics2D (Unity engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		internal static readonly string[] table = new string[32];
		/// <summary>
		/// Layer 5 has no name here, so NameToLayer("UI") gives -1, whereas Unity has a built-in UI
		/// layer at 5.
		/// </summary>
		static LayerMask() { table[0] = "Default"; table[1] = "TransparentFX"; table[2] = "Ignore Raycast"; table[4] = "Water"; }
		public int value;
		// As in Unity, a component's constructor (its field initializers) may not look a layer up: that is logged as an error.
		public static int NameToLayer(string layerName) {
			if (Array.Exists(new System.Diagnostics.StackTrace().GetFrames(), f => f.GetMethod() is System.Reflection.ConstructorInfo c && typeof(Component).IsAssignableFrom(c.DeclaringType)))
				Debug.LogError("LayerMask.NameToLayer(\"" + layerName + "\") in a component's constructor; only Awake or Start may call it");
			return Array.IndexOf(table, layerName);
		}
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	// World-space shape: an axis-aligned box, or a circle (round) with its bounding box.
	internal struct Shape2D {
		public Vector2 min, max, c;
		public float r;
		public bool round;
		public static Shape2D Box(Vector2 c, Vector2 half) { return new Shape2D { min = c - half, max = c + half, c = c }; }
		public static Shape2D Circle(Vector2 c, float r) { Shape2D s = Box(c, new Vector2(r, r)); s.r = r; s.round = true; return s; }
		public bool Overlaps(Shape2D b) {
			Shape2D a = this;
			if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) return false;
			if (a.round && b.round) return (a.c - b.c).magnitude <= a.r + b.r;
			if (b.round) { Shape2D t = a; a = b; b = t; }
			if (!a.round) return true;
			Vector2 q = new Vector2(Math.Clamp(a.c.x, b.min.x, b.max.x), Math.Clamp(a.c.y, b.min.y, b.max.y));
			return (q - a.c).magnitude <= a.r;
		}
		// Distance along the unit direction d where the ray from o enters (0 if o is inside).
		public bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n) {
			t = 0;
			n = -d;
			if (round) {
				Vector2 f = o - c;
				float b = f.x * d.x + f.y * d.y, cc = f.x * f.x + f.y * f.y - r * r, disc = b * b - cc;
				if (cc <= 0) return true;
				if (disc < 0 || b > 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				n = (o + d * t - c).normalized;
				return true;
			}
			float t0 = 0, t1 = float.PositiveInfinity;
			for (int i = 0; i < 2; i++) {
				if (d[i] == 0) {
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
				if (a > b) { float s = a; a = b; b = s; }
				if (a > t0) { t0 = a; n = Vector2.zero; n[i] = -Math.Sign(d[i]); }
				if (b < t1) t1 = b;
				if (t0 > t1) return false;
			}
			t = t0;
			return true;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		/// <summary>
		/// A collider type without its own shape is treated here as a zero-size box at its
		/// transform's position.
		/// </summary>
		internal virtual Shape2D Shape() { return Box(Vector2.zero, Vector2.zero); }
		// A local box (centre, size) placed at the transform, scaled by lossyScale; rotation ignored.
		internal Shape2D Box(Vector2 center, Vector2 size) {
			Vector3 p = transform.position, s = transform.lossyScale;
			return Shape2D.Box(new Vector2(p.x + center.x * s.x, p.y + center.y * s.y),
				new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f);
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 center;
		internal override Shape2D Shape() { return Box(center, size); }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		public Vector2 center;
		internal override Shape2D Shape() {
			Vector3 s = transform.lossyScale;
			return Shape2D.Circle(Box(center, Vector2.zero).c, radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
		}
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		/// <summary>
		/// The edge is tested as the bounding box of its points, whereas Unity tests the line
		/// segments themselves, so a diagonal edge here also hits the empty corners of that box.
		/// </summary>
		internal override Shape2D Shape() {
			Vector2 lo = points[0], hi = points[0];
			foreach (Vector2 p in points) {
				lo = new Vector2(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y));
				hi = new Vector2(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y));
			}
			return Box((lo + hi) * 0.5f, hi - lo);
		}
	}

	public struct RaycastHit2D {
		public Vector2 point, normal;
		public float distance, fraction;
		public Collider2D collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Live(int mask) {
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D)))
				if (c.enabled && (mask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		// Nearest hit; a zero direction tests the origin point. Ties go to the collider nearest the camera (lowest z).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			Vector2 d = direction.normalized;
			RaycastHit2D best = new RaycastHit2D();
			float bestZ = 0;
			foreach (Collider2D c in Live(layerMask)) {
				if (!c.Shape().Ray(origin, d, out float t, out Vector2 n) || t > distance) continue;
				float z = c.transform.position.z;
				if (best.collider != null && (t > best.distance || t == best.distance && z >= bestZ)) continue;
				best = new RaycastHit2D { point = origin + d * t, normal = n, distance = t, collider = c,
					fraction = float.IsInfinity(distance) || distance <= 0 ? 0 : t / distance };
				bestZ = z;
			}
			return best;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			Shape2D s = Shape2D.Circle(point, radius);
			return Live(layerMask).Find(c => c.Shape().Overlaps(s));
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask) {
			Vector2 lo = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 hi = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			Shape2D s = Shape2D.Box((lo + hi) * 0.5f, (hi - lo) * 0.5f);
			return Live(layerMask).FindAll(c => c.Shape().Overlaps(s)).ToArray();
		}

		// Trigger contacts: Exit for pairs that stopped overlapping, then Enter (new) or Stay (kept).
		internal static void Step() {
			List<Collider2D> live = Live(~0);
			List<Shape2D> shapes = live.ConvertAll(c => c.Shape());
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider2D a = live[i], b = live[j];
					// Any overlapping pair with a trigger gets messages here without a
					// Rigidbody2D, whereas Unity needs one of the two colliders to have one;
					// non-trigger pairs get no collision messages here, while Unity sends
					// OnCollisionEnter2D and its kin.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && shapes[i].Overlaps(shapes[j]))
						now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			HashSet<(Collider2D, Collider2D)> next = new HashSet<(Collider2D, Collider2D)>(now);
			foreach ((Collider2D a, Collider2D b) in _contacts)
				if (!next.Contains((a, b)) && a != null && b != null) Send("OnTriggerExit2D", a, b);
			foreach ((Collider2D, Collider2D) p in now)
				Send(_contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", p.Item1, p.Item2);
			_contacts = next;
		}

		static void Send(string message, Collider2D a, Collider2D b) {
			a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		internal static void ResetState() { _contacts.Clear(); }
	}
}
