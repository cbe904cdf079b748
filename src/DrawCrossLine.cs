/*
 * Holds a globalSize setting; its OnDrawGizmos draws nothing.
 */
using UnityEngine;

public class DrawCrossLine : MonoBehaviour {
	public float globalSize = 1.0f;
   
	private void OnDrawGizmos(){
	}
}
