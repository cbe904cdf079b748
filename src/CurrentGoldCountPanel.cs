/*
 * Shows the gold count UIPanel together with card selection and keeps it up while the card buying
 * panel is open. OnCallCardSelection brings it in after half a second unless _panelActive is set,
 * and OnCallCardBuyingPanel sets that flag. OnCallOpening dismisses the panel and clears the flag.
 * A back press in the CardSelection state does the same, but only while the flag is clear.
 */
using System.Collections;
using UnityEngine;

public class CurrentGoldCountPanel : MonoBehaviour {
	
	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	/// <summary>
	/// Set only by PanelIsStllActive and cleared only by PanelDismissBack, so it means the card
	/// buying panel was opened since the last dismissal, not that the panel is on screen.
	/// </summary>
	private bool _panelActive;									//Check if the panel is active
	private Vector3 _safePosition = new Vector3(0,100,0);     //The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		GuiManagerMainMenu.OnCallCardSelection += PanelBringInForward;
		GuiManagerMainMenu.OnCallCardBuyingPanel += PanelIsStllActive;
		GuiManagerMainMenu.OnCallOpening += PanelDismissBack;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallCardSelection -= PanelBringInForward;
		GuiManagerMainMenu.OnCallCardBuyingPanel -= PanelIsStllActive;
		GuiManagerMainMenu.OnCallOpening -= PanelDismissBack;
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

	//When the back button is pressed
	private void BackButtonPressed(){
		// While the flag is set, back presses do nothing here. For example, after selection and
		// then buying, the panel leaves only through OnCallOpening, which dismisses it without any
		// check.
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardSelection && !_panelActive ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
		}
	}
	
	private void PanelBringInForward(){
		if( !_panelActive ){
			StartCoroutine( "BringInForward" );
    	}
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		_panelActive = false;
		_uiPanel.StartTransition( "Dismiss Back" );
	}
	
	private void PanelIsStllActive(){
		_panelActive = true;
	}
}
