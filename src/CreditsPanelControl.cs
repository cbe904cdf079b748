using System.Collections;
using UnityEngine;

/// <summary>
/// Credits panel, reached from options.
/// </summary>
public class CreditsPanelControl : MonoBehaviour {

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
		GuiManagerMainMenu.OnCallCreditsPanel += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallCreditsPanel -= PanelBringInForward;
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
		_uiPanel.StartTransition("Bring In Forward");
	}

	//When the back button is pressed
	private void BackButtonPressed(){
		// Back from credits returns to the options panel.
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.Credits ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallOptionsPanel();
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
