using System.Collections;
using UnityEngine;

/// <summary>
/// One-time help panel for the cards menu, shown until the saved VisitedCardsMenu flag is set.
/// </summary>
public class CardInformationPanel : MonoBehaviour {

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
		GuiManagerMainMenu.OnCallCardSelection += PanelBringInForward;
		GuiManagerMainMenu.OnDisableCardInformationPanel += PanelDismissBack;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallCardSelection -= PanelBringInForward;
		GuiManagerMainMenu.OnDisableCardInformationPanel -= PanelDismissBack;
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
		// Uses position instead of menu state: a y below 1 means the panel is on screen, since the
		// safe position sits at y 100.
		if( transform.position.y < 1 ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
		}
	}
	
	//Brings the panel in check if its the 1st time
	private void PanelBringInForward(){
		// Shown only while the visited flag is unset, so after the first dismiss it never comes
		// back.
		if( !SaveData.GetBool( "VisitedCardsMenu", false ) ){
			//Brings it in the forward
			StartCoroutine( "BringInForward" );
		}
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		// Marks the menu as visited on any dismiss, including the back button, so the help is
		// shown once.
		SaveData.SetBool( "VisitedCardsMenu", true, true );
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
