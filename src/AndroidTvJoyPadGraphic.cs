/*
 * Shows and hides a UIPanel in response to GuiManagerMainMenu's static events. A call for this
 * panel starts a "Bring In Forward" transition after half a second. A back press while the menu
 * state is ConfigureControls cancels any pending bring-in, plays "Dismiss Back" and asks the menu
 * manager for the options panel. When transition index 3 ends, the panel is moved to
 * _safePosition.
 */
using System.Collections;
using UnityEngine;

public class AndroidTvJoyPadGraphic : MonoBehaviour {

	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	private Vector3 _safePosition = new Vector3(0,100,0);       //The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		// Hooks the end of transition index 3, so TransitionComplete parks the panel at
		// _safePosition each time that transition finishes.
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel += PanelBringInForward;
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel -= PanelBringInForward;
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
	}

	private void Start(){
		transform.position = _safePosition;
	}

	private void TransitionComplete(EZTransition _trans){
		_uiPanel.transform.position = _safePosition;
	}

	//Comes in with a delay coroutine
	private IEnumerator BringInForward(){
		yield return new WaitForSeconds( 0.5f );
		_uiPanel.StartTransition( "Bring In Forward" );
	}

	private void PanelBringInForward(){
		// The coroutine is started by name so that the string form of StopCoroutine in the back
		// handlers can cancel it.
		StartCoroutine( "BringInForward" );
	}

	//When the back button is pressed
	private void BackButtonPressed(){
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ConfigureControls ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallOptionsPanel();
		}
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition( "Dismiss Back" );
	}

}
