using UnityEngine;

/// <summary>
/// GizmoColor subclass; both gizmo callbacks are empty, so nothing is drawn.
/// </summary>
public class DrawWireCube : GizmoColor {
	
	private void OnDrawGizmos() {
	}
	
	private void OnDrawGizmosSelected() {
	}
}
