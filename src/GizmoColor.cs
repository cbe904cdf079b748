using UnityEngine;

/// <summary>
/// Base for gizmo components. It provides a palette color chosen from an enum, two opacity
/// settings, and the center and world-scaled size of the object's BoxCollider2D.
/// </summary>
public class GizmoColor : MonoBehaviour {
	public DrawColor color;
	public float onDrawOpacity = 0.25f;
	public float onSelectedOpacity = 0.45f;
	
	public enum DrawColor {
		red,
		yellow,
		blue,
		green,
		cyan,
		magenta,
		orange,
		black,
		lightBlue,
		lightGreen,
		pink
	}
	
	public Vector3 center {
		get {
			// The center is the transform position, not the collider's offset.
			return transform.position;
		}
	}
	
	public Vector3 size {
		get {
			// Only x and y are scaled, and z is zero; for example, a collider of 2 by 1 at scale 3
			// gives (6, 3, 0).
			return new Vector3(GetComponent<BoxCollider2D> ().size.x * transform.localScale.x, 
			                   GetComponent<BoxCollider2D> ().size.y * transform.localScale.y, 0.0f);
		}
	}
	
	public Color FindColor(DrawColor selectedColor) {
		Color drawColor;
		
		switch(selectedColor)
		{
		case DrawColor.red:
			drawColor = Color.red;
			break;
		case DrawColor.yellow:
			drawColor = Color.yellow;
			break;
		case DrawColor.blue:
			drawColor = Color.blue;
			break;
		case DrawColor.green:
			drawColor = Color.green;
			break;
		case DrawColor.cyan:
			drawColor = Color.cyan;
			break;
		case DrawColor.magenta:
			drawColor = Color.magenta;
			break;
		case DrawColor.orange:
			// Mixed colors average two built-in colors channel by channel; for example, orange =
			// ((1,0,0,1) + (1,0.92,0.016,1)) / 2 = (1, 0.46, 0.008, 1).
			drawColor = (Color.red + Color.yellow)/2.0f;
			break;
		case DrawColor.black:
			drawColor = Color.black;
			break;
		case DrawColor.lightBlue:
			drawColor = (Color.white + Color.blue)/2.0f;
			break;
		case DrawColor.lightGreen:
			drawColor = (Color.green + Color.white)/2.0f;
			break;
		case DrawColor.pink:
			drawColor = (Color.red + Color.white)/2.0f;
			break;
		default:
			// Any value outside the enum falls back to white.
			drawColor = Color.white;
			break;
		}
		return drawColor;
	}
}
