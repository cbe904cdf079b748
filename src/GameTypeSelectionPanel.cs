/*
 * Shows the game type selection UIPanel half a second after OnCallGameTypeSelection. It dismisses
 * the panel when the word selection or challenge levels panel is called, or on a back press in the
 * GameTypeSelection state, which also asks the menu manager for the opening panel. Each dismissal
 * cancels any pending bring-in first, and the end of transition index 3 parks the panel at
 * _safePosition.
 */
using System.Collections;
using UnityEngine;

public class GameTypeSelectionPanel : MonoBehaviour {

	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	private Vector3 _safePosition = new Vector3(0,100,0);         //The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		// Both forward destinations use the same "Dismiss Back" transition. The panel keeps no
		// flag, so any later OnCallGameTypeSelection brings it in again.
		GuiManagerMainMenu.OnCallWordSelection += PanelDismissBack;
		GuiManagerMainMenu.OnCallChallengeLevels += PanelDismissBack;
		GuiManagerMainMenu.OnCallGameTypeSelection += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallWordSelection -= PanelDismissBack;
		GuiManagerMainMenu.OnCallChallengeLevels -= PanelDismissBack;
		GuiManagerMainMenu.OnCallGameTypeSelection -= PanelBringInForward;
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


	//When the back button is pressed
	private void BackButtonPressed(){
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.GameTypeSelection ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallOpeningPanel();
		}
	}
	
	private void PanelBringInForward(){
		StartCoroutine( "BringInForward" );
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
