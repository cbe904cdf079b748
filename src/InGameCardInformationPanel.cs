/*
 * Keeps the card hint panel at y = 100, sends it back when the control raises
 * OnCancelCardInformationPanel, and passes the dismissal on through OnCardInformationPanelDismiss.
 */
using UnityEngine;
using System;

public class InGameCardInformationPanel : MonoBehaviour {
	
	public static event Action OnCardInformationPanelDismiss;
	
	//locals
	UIPanel _uiPanel;
	Vector3 _safePosition = new Vector3(0f, 100f, 0f);
	
	void Awake () {
		_uiPanel = GetComponent<UIPanel>();
		// Whatever transition sits at index 3, its end snaps the panel back to _safePosition.
		EZTransition t = _uiPanel.GetTransition(3);
		t.AddTransitionEndDelegate(TransitionComplete);
	}
	
	void OnEnable() {
		InGameCardInformationControl.OnCancelCardInformationPanel += DismissPanel;
	}
	
	void OnDisable() {
		InGameCardInformationControl.OnCancelCardInformationPanel -= DismissPanel;
	}
	
	void Start() {
		transform.position = _safePosition;
	}
	
	void TransitionComplete(EZTransition _trans) {
		_uiPanel.transform.position = _safePosition;
	}
	
	void DismissPanel() {
		_uiPanel.StartTransition("Dismiss Back");
		
		// Raised as soon as the dismiss transition starts, not when it ends.
		if (OnCardInformationPanelDismiss != null) {
			OnCardInformationPanelDismiss();
		}
	}
	
}
