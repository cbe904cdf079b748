/*
 * Brings the pause panel in on pause and dismisses it on resume. While button configuration is
 * open it steps back, and it returns on confirm or the back button.
 */
using UnityEngine;

public class PauseMenuPanelControl : MonoBehaviour {

	UIPanel _panel;
	
	void Awake(){
		_panel = GetComponent<UIPanel>();
	}

	void Start () {
		// Starts at (0, 100, 0) until the first transition moves it.
		_panel.transform.position = new Vector3(0, 100, 0);
	}

	void OnEnable () {
		GameManager.OnPauseTheGame += ActivatePanel;

		ConfigureButtonsControl.OnEnterConfigureButtons += PanelDismissBack;
		ConfirmButtonControl.OnExitConfigureButtons += PanelBringInForward;
		GuiManager.OnPressedBackButton += PanelBringInForward;
	}
	
	void OnDisable () {
		GameManager.OnPauseTheGame -= ActivatePanel;

		ConfigureButtonsControl.OnEnterConfigureButtons -= PanelDismissBack;
		ConfirmButtonControl.OnExitConfigureButtons -= PanelBringInForward;
		GuiManager.OnPressedBackButton -= PanelBringInForward;
	}

	void ActivatePanel (bool paused)
	{
		// Pausing brings the panel in, and resuming dismisses it.
		if(paused)
		{
			PanelBringInForward();
		}
		else
		{
			PanelDismissBack();
		}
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
