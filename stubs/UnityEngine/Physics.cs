// Stand-in for UnityEngine's 3D colliders, RaycastHit and Physics.OverlapSphere (Unity engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Vector3 center;
	}

	public class MeshCollider : Collider {
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics {
		// Enabled box and sphere colliders on active objects whose world box (rotation ignored) meets the sphere.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 s = c.transform.lossyScale, a = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), half;
				Vector3 p;
				// Only box and sphere colliders are tested; mesh colliders are skipped, whereas
				// Unity's OverlapSphere also returns them.
				if (c is BoxCollider b) {
					p = b.center;
					half = Vector3.Scale(b.size, a) * 0.5f;
				} else if (c is SphereCollider sp) {
					p = sp.center;
					float r = sp.radius * Math.Max(a.x, Math.Max(a.y, a.z));
					half = new Vector3(r, r, r);
				} else continue;
				p = c.transform.position + Vector3.Scale(p, s);
				Vector3 q = new Vector3(Math.Clamp(position.x, p.x - half.x, p.x + half.x),
					Math.Clamp(position.y, p.y - half.y, p.y + half.y), Math.Clamp(position.z, p.z - half.z, p.z + half.z));
				if ((q - position).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
