// Stand-in for UnityEngine's attributes and small enums (Unity engine is not here).
using System;

namespace UnityEngine {
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class RangeAttribute : Attribute {
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	// Unity 4 Flash-export markers.
	public sealed class NotRenamed : Attribute { }
	public sealed class NotConverted : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PrimitiveType { Sphere = 0, Cube = 3, Quad = 5 }
}
