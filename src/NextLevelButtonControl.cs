/*
 * Loads the next level on a tap while GuiManager is in Ending; the state turns to Loading first,
 * so repeated taps cannot start a second load.
 */
using UnityEngine;

public class NextLevelButtonControl : MonoBehaviour {

	void Start () {
		IUIObject uiObj = (IUIObject)GetComponent (typeof(IUIObject));
		uiObj.AddInputDelegate (NextLevelDelegate);
	}

	void NextLevelDelegate(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (GuiManager.Instance.guiState == GuiManager.GuiState.Ending) {
				GuiManager.Instance.guiState = GuiManager.GuiState.Loading;
                GameManager.Instance.LoadNextLevel();
			}
		}
	}
	
}
