/*
 * Brings the button-configuration panel forward when configuration is entered, and sends it back
 * on confirm or the back button, using the panel's named transitions.
 */
using UnityEngine;

public class ConfigureButtonsPanelControl : MonoBehaviour {

	UIPanel _panel;

	void Awake(){
		_panel = GetComponent<UIPanel>();
	}

	void Start () {
		// Starts at (0, 100, 0), the same position the pause panel uses before any transition.
		_panel.transform.position = new Vector3(0, 100, 0);
	}

	void OnEnable () {
		GuiManager.OnPressedBackButton += PanelDismissBack;

		ConfigureButtonsControl.OnEnterConfigureButtons += PanelBringInForward;
		ConfirmButtonControl.OnExitConfigureButtons += PanelDismissBack;
	}
	
	void OnDisable () {
		GuiManager.OnPressedBackButton -= PanelDismissBack;

		ConfigureButtonsControl.OnEnterConfigureButtons -= PanelBringInForward;
		ConfirmButtonControl.OnExitConfigureButtons -= PanelDismissBack;
	}

	void PanelBringInForward ()
	{
		_panel.StartTransition("Bring In Forward");
	}

	void PanelDismissBack ()
	{
		_panel.StartTransition("Dismiss Back");
	}
}
