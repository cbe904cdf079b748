/*
 * GizmoColor subclass whose two gizmo callbacks both draw nothing.
 */
using UnityEngine;

public class DrawCube : GizmoColor {
	private void OnDrawGizmos() {
	}
	
	private void OnDrawGizmosSelected() {
	}
}
