// Stand-in for UnityEngine's Camera, renderers, Sprite, Material, Shader, GUIText, TextMesh and Gizmos (Unity engine is not here): state only, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get {
				foreach (GameObject g in EngineHost.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent(typeof(Camera)) is Camera c && c.enabled) return c;
				return null;
			}
		}

		// Orthographic: screen pixels to world units around the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z + position.z);
		}

		internal bool Sees(Vector3 w) {
			Vector3 p = transform.position;
			return Math.Abs(w.x - p.x) <= orthographicSize * aspect && Math.Abs(w.y - p.y) <= orthographicSize;
		}
	}

	public class Renderer : Component {
		Material _material;
		[NonSerialized] internal bool _vis;
		public bool enabled = true;
		public int sortingOrder;
		/// <summary>
		/// Here material and sharedMaterial are the same object, whereas Unity's material getter
		/// makes a per-renderer copy of the shared material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
		public Material sharedMaterial { get { return material; } set { _material = value; } }
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public sealed class Sprite : Object {
		internal Sprite() { }
	}

	public class Material : Object {
		Dictionary<string, float> _floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Material(Shader shader) { name = shader != null ? shader.name : "Default-Material"; }
		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
	}

	public sealed class Shader : Object {
		Shader() { }
		/// <summary>
		/// Any name gives a new shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class TextMesh : Component { }

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
