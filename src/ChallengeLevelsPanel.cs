/*
 * Shows the challenge level list half a second after OnCallChallengeLevels. On a back press while
 * the menu state is ChallengeLevelSelection, it cancels any pending bring-in, plays "Dismiss Back"
 * and asks the menu manager for the game type selection panel. The end of transition index 3 parks
 * the panel at _safePosition.
 */
using System.Collections;
using UnityEngine;

public class ChallengeLevelsPanel : MonoBehaviour {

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
		GuiManagerMainMenu.OnCallChallengeLevels += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallChallengeLevels -= PanelBringInForward;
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
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ChallengeLevelSelection ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallGameTypeSelectionPanel();
		}
	}
	
	/// <summary>
	/// Each call starts another coroutine. Because they are started by name, a single
	/// StopCoroutine("BringInForward") stops every one of them running on this behaviour.
	/// </summary>
	private void PanelBringInForward(){
		StartCoroutine( "BringInForward" );
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
