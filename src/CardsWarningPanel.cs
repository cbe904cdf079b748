/*
 * Shows a warning UIPanel when CardBigControl raises OnCallWarningPanel. It hides the panel on
 * OnDismissCardWarningPanel, or on a back press in the CardBuyingWarning state, where it also sets
 * the menu state straight back to CardBuying. Both transitions start at once with no delay
 * coroutine, and the end of transition index 3 parks the panel at _safePosition.
 */
using UnityEngine;

public class CardsWarningPanel : MonoBehaviour {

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
		GuiManagerMainMenu.OnDismissCardWarningPanel += PanelDismissBack;
		CardBigControl.OnCallWarningPanel += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnDismissCardWarningPanel -= PanelDismissBack;
		CardBigControl.OnCallWarningPanel -= PanelBringInForward;
    }
    
    private void Start(){
    	transform.position = _safePosition;
    }
    
    //When the transition completes
    private void TransitionComplete(EZTransition _trans){
    	_uiPanel.transform.position = _safePosition;
    }

	//When the back button is pressed
	private void BackButtonPressed(){
		// The back press acts only while the warning is the current menu state, so the same press
		// does nothing here once the state is CardBuying.
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardBuyingWarning ){
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.menuState = GuiManagerMainMenu.MenuState.CardBuying;
		}
	}
	
	private void PanelBringInForward(){
		_uiPanel.StartTransition( "Bring In Forward" );
	}
	
	private void PanelDismissBack(){
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
