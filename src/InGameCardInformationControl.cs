/*
 * Closes the card hint by raising OnCancelCardInformationPanel on a tap or, once
 * _startToCheckInputs is armed, on Escape. Both paths set _hasTouched and clear the arm, so the
 * event fires at most once unless it is armed again.
 */
using UnityEngine;
using System;

public class InGameCardInformationControl : MonoBehaviour {
	
	public static event Action OnCancelCardInformationPanel;
	
	//public reference
	public bool _startToCheckInputs = false;
	
	//locals
	bool _hasTouched = false;

	void Start () {
		IUIObject uiObj = (IUIObject)GetComponent (typeof(IUIObject));
		uiObj.AddInputDelegate (InGameCardInformationDelegate);
	}
	
	void Update() {
		if (!_startToCheckInputs) {
			return;
		}
		
		if (InputManager.Instance.GetButtonDown("Escape")) {
			_hasTouched = true;
			_startToCheckInputs = false;
			
			if (OnCancelCardInformationPanel != null) {
				OnCancelCardInformationPanel();
			}
		}
	}
	
	void InGameCardInformationDelegate(ref POINTER_INFO ptr) {
		// Taps are gated only by _hasTouched, not by _startToCheckInputs.
		if ((ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) && (!_hasTouched)) {
			_hasTouched = true;
			_startToCheckInputs = false;
			
			if (OnCancelCardInformationPanel != null) {
				OnCancelCardInformationPanel();
			}
		}
	}

}
