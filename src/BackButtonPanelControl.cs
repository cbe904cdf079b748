/*
 * Keeps a back-button UIPanel in step with the main menu. Calls for the options, card selection,
 * game type selection and remove-ad panels bring it in after half a second. Calls for the opening,
 * configure controls and joypad graphic panels dismiss it. _panelActive records which of the two
 * was last requested, so a repeated request of the same kind starts no second transition. The end
 * of transition index 3 parks the panel at _safePosition.
 */
using System.Collections;
using UnityEngine;

public class BackButtonPanelControl : MonoBehaviour{

	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	private bool _panelActive;									//Whether the panel is active 
	private Vector3 _safePosition = new Vector3(0,100,0);       //The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnCallOpening += PanelDismissBack;
		GuiManagerMainMenu.OnCallConfigureControls += PanelDismissBack;
		GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel += PanelDismissBack;
		GuiManagerMainMenu.OnCallOptions += PanelBringInForward;
		GuiManagerMainMenu.OnCallCardSelection += PanelBringInForward;
		GuiManagerMainMenu.OnCallGameTypeSelection += PanelBringInForward;
		GuiManagerMainMenu.OnCallRemoveAd += PanelBringInForward;
    }
    
    private void OnDisable(){
    	GuiManagerMainMenu.OnCallOpening -= PanelDismissBack;
    	GuiManagerMainMenu.OnCallConfigureControls -= PanelDismissBack;
    	GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel -= PanelDismissBack;
    	GuiManagerMainMenu.OnCallOptions -= PanelBringInForward;
    	GuiManagerMainMenu.OnCallCardSelection -= PanelBringInForward;
		GuiManagerMainMenu.OnCallGameTypeSelection -= PanelBringInForward;
		GuiManagerMainMenu.OnCallRemoveAd -= PanelBringInForward;
    }
    
    private void Start(){
    	transform.position = _safePosition;
    }
    
    //When the transition completes
    private void TransitionComplete(EZTransition _trans){
    	_uiPanel.transform.position = _safePosition;
    }
	
	//Comes in with a delay coroutine
	private IEnumerator BringInForward(){
		yield return new WaitForSeconds(0.5f);
		_uiPanel.StartTransition( "Bring In Forward" );
	}
	
	private void PanelBringInForward(){
		// Only the first bring-in request after a dismissal does anything. For example, going from
		// options straight to card selection raises two bring-in events, but the second finds
		// _panelActive true and leaves the panel as it is.
		if( !_panelActive ){
			_panelActive = true;
			StartCoroutine( "BringInForward" );
    	}
	}
	
	private void PanelDismissBack(){
		// A dismissal request while the flag is already false is ignored, so no "Dismiss Back" is
		// replayed on a panel that is not up.
		if( _panelActive ){
			_panelActive = false;
			// A bring-in still waiting its half second is cancelled too.
			StopCoroutine( "BringInForward" );
			_uiPanel.StartTransition( "Dismiss Back" );
		}
	}
    
}
