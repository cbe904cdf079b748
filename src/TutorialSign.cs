/*
 * Brings the UI panel in when any collider enters the trigger and dismisses it on exit.
 */
using UnityEngine;

public class TutorialSign : MonoBehaviour {
	public UIPanel uiPanel;

	void OnTriggerEnter2D ( Collider2D col ) {
		uiPanel.StartTransition("Bring In Forward");
	}
	void OnTriggerExit2D (Collider2D col) {
		uiPanel.StartTransition ("Dismiss Back");
	}
}
