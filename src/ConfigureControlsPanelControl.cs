/*
 * Brings the configure-controls UIPanel in half a second after OnCallConfigureControls. It
 * dismisses the panel when ConfirmButtonControl raises OnExitConfigureButtons, or when GuiManager
 * (not GuiManagerMainMenu) raises OnPressedBackButton. The back handler has no menu-state check,
 * so every such back press cancels any pending bring-in and plays "Dismiss Back". The end of
 * transition index 3 parks the panel at _safePosition.
 */
using System.Collections;
using UnityEngine;

public class ConfigureControlsPanelControl : MonoBehaviour {
	
	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	private Vector3 _safePosition = new Vector3(0,100,0);         //The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		ConfirmButtonControl.OnExitConfigureButtons += PanelDismissBack;
		GuiManagerMainMenu.OnCallConfigureControls += PanelBringInForward;
		GuiManager.OnPressedBackButton += PanelDismissBack;
    }
    
    private void OnDisable() {
    	ConfirmButtonControl.OnExitConfigureButtons -= PanelDismissBack;
		GuiManagerMainMenu.OnCallConfigureControls -= PanelBringInForward;
		GuiManager.OnPressedBackButton -= PanelDismissBack;
    }
    
    private void Start(){
    	transform.position = _safePosition;
    }
    
    //When the transition completes
    private void TransitionComplete(EZTransition _trans){
    	_uiPanel.transform.position = _safePosition;
    }
    
	//Comes in with a delay coroutine
	private IEnumerator BringInForward() {
		yield return new WaitForSeconds(0.5f);
		_uiPanel.StartTransition("Bring In Forward");
	}
	
	private void PanelBringInForward(){
		StartCoroutine( "BringInForward" );
	}
	
	private void PanelDismissBack(){
		// Stopping first keeps a bring-in that is still waiting from replaying after the
		// dismissal.
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition("Dismiss Back");
	}
	
}
