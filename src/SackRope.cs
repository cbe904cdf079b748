/*
 * Stretches the rope in Awake to span up to the first layerMask collider within 20 units above it.
 * It then reparents the rope under a shared ROPE_ROOT below the GUI root, creating ROPE_ROOT if it
 * is absent.
 */
using UnityEngine;

public class SackRope : MonoBehaviour {
	public LayerMask layerMask;
	// Use this for initialization
	void Awake () {
		Vector3 endOfDirection = Vector3.zero;
		
		RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector2.up, 20.0f, layerMask);
		if (hit.transform != null) {
			endOfDirection.y = hit.transform.position.y;
		}
		// With no hit, endOfDirection.y stays 0, so the scale becomes the rope's distance from y =
		// 0.
		transform.localScale = new Vector3(1, Mathf.Abs(transform.position.y - endOfDirection.y), 1);
		
		transform.parent = null;
		Transform ropeRoot = UnitySingleton<GuiManager>.Instance.guiRoot.FindChild ("ROPE_ROOT");

		if(ropeRoot == null) {
			ropeRoot = new GameObject("ROPE_ROOT").transform;
			ropeRoot.transform.parent = UnitySingleton<GuiManager>.Instance.guiRoot;
		}
		transform.parent = ropeRoot;
	}
}
