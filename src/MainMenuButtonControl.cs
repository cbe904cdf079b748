/*
 * Loads the main menu on a tap, but only while GuiManager is in Ending; switching to Loading first
 * makes later taps on any of the score buttons do nothing.
 */
using UnityEngine;

public class MainMenuButtonControl : MonoBehaviour {

	void Start () {
		IUIObject uiObj = (IUIObject)GetComponent (typeof(IUIObject));
		uiObj.AddInputDelegate (MainMenuDelegate);
	}
	
	void MainMenuDelegate(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (GuiManager.Instance.guiState == GuiManager.GuiState.Ending) {
				GuiManager.Instance.guiState = GuiManager.GuiState.Loading;
                GameManager.Instance.LoadMainMenu();
			}
		}
	}

}
