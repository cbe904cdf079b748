/*
 * Restarts the level on a tap while GuiManager is in Ending; setting Loading first makes further
 * taps on the score buttons do nothing.
 */
using UnityEngine;

public class RestartButtonControl : MonoBehaviour {

	void Start () {
		IUIObject uiObj = (IUIObject)GetComponent (typeof(IUIObject));
		uiObj.AddInputDelegate (RestartDelegate);
	}

	void RestartDelegate(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (GuiManager.Instance.guiState == GuiManager.GuiState.Ending) {
				GuiManager.Instance.guiState = GuiManager.GuiState.Loading;
                GameManager.Instance.RestartLevel();
			}
		}
	}

}
