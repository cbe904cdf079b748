/*
 * Plays the black panel's dismiss transition when each scene starts. It brings the panel forward
 * on every level load, restart, reset or return to the menu, so it covers scene changes.
 */
using UnityEngine;

public class FadeToBlackPanelControl : MonoBehaviour {
	
	UIPanel _panel;

	
	void Awake(){
		_panel = GetComponent<UIPanel>();
	}
	
	void Start () {
		// Each new scene begins with the panel leaving.
		PanelDismissBack();
	}
	
	void OnEnable () {
		GameManager.OnRestartLevel += PanelBringInForward;
		GameManager.OnResettingLevel += PanelBringInForward;
		GameManager.OnLoadMainMenu += PanelBringInForward;
		GameManager.OnLoadNextLevel += PanelBringInForward;
		GameManager.OnLoadLevel += PanelBringInForward;
	}
	
	void OnDisable () {
		GameManager.OnRestartLevel -= PanelBringInForward;
		GameManager.OnResettingLevel -= PanelBringInForward;
		GameManager.OnLoadMainMenu -= PanelBringInForward;
		GameManager.OnLoadNextLevel -= PanelBringInForward;
		GameManager.OnLoadLevel -= PanelBringInForward;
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
