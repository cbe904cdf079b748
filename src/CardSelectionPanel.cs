/*
 * Drives the card selection UIPanel and reports its transitions through two static events.
 * OnStartedTranstitionCardSelection is raised whenever one of its transitions is requested, and
 * OnCompletedTransitionCardSelection is raised when transition index 0 or 1 ends. A card-selection
 * call brings the panel in after half a second unless _panelDismissedForward is set. Opening the
 * card buying panel sets that flag and dismisses the panel. A back press either returns to the
 * opening panel (state CardSelection) or plays "Bring In Back" (state CardBuying).
 */
using System.Collections;
using UnityEngine;

public class CardSelectionPanel : MonoBehaviour {

	//Safe internal variables
	private UIPanel _uiPanel;											//The UIPanel attached to this prefab
	/// <summary>
	/// Set when the card buying panel takes over and cleared only by PanelDismissBack.
	/// PanelBringInBack leaves it true, so later OnCallCardSelection events are ignored until a
	/// back press in the CardSelection state dismisses the panel.
	/// </summary>
	private bool _panelDismissedForward;								//Checks if the panel was dismissed forwards
	private Vector3 _safePosition = new Vector3(0,100,0);               //The safe position for the UIPanel
	
	/// <summary>
	/// Occurs when on completed transition.
	/// </summary>
	public static event System.Action OnCompletedTransitionCardSelection;

	/// <summary>
	/// Occurs when on started transtition.
	/// </summary>
	public static event System.Action OnStartedTranstitionCardSelection;

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
		// Transition indexes 0 and 1 both report their completion through
		// OnCompletedTransitionCardSelection, while index 3 only repositions the panel.
		EZTransition _tempTransition2 = _uiPanel.GetTransition( 0 );
		EZTransition _tempTransition3 = _uiPanel.GetTransition( 1 );
		_tempTransition2.AddTransitionEndDelegate( ForwardTransitionComplete );
		_tempTransition3.AddTransitionEndDelegate( ForwardTransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		GuiManagerMainMenu.OnCallCardSelection += PanelBringInForward;
		GuiManagerMainMenu.OnCallCardBuyingPanel += PanelDismissedForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallCardSelection -= PanelBringInForward;
		GuiManagerMainMenu.OnCallCardBuyingPanel -= PanelDismissedForward;
	}
	
	private void Start(){
		transform.position = _safePosition;
	}
	
	//When the transition completes
	private void TransitionComplete(EZTransition _trans){
		_uiPanel.transform.position = _safePosition;
	}

	//When the transition completes
	private void ForwardTransitionComplete(EZTransition _trans){
		
		// A static event with no subscribers is null, and invoking it would throw, so each raise
		// is guarded.
		if(OnCompletedTransitionCardSelection != null)
			OnCompletedTransitionCardSelection();

	}
	
	//Comes in with a delay coroutine
	private IEnumerator BringInForward(){
		yield return new WaitForSeconds(0.5f);
		_uiPanel.StartTransition( "Bring In Forward" );
	}

	//When the back button is pressed
	private void BackButtonPressed(){
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardSelection ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallOpeningPanel();
		}
		else if(UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardBuying){
			// The panel returns directly with "Bring In Back" rather than through
			// OnCallCardSelection, which PanelBringInForward ignores while _panelDismissedForward
			// is set.
			PanelBringInBack();
		}
	}
	
	private void PanelBringInForward(){
		if( !_panelDismissedForward ){
			StartCoroutine( "BringInForward" );

			if(OnStartedTranstitionCardSelection != null)
				OnStartedTranstitionCardSelection();
		} 
	}
	
	private void PanelDismissBack(){
		_panelDismissedForward = false;
		_uiPanel.StartTransition( "Dismiss Back" );

		if(OnStartedTranstitionCardSelection != null)
			OnStartedTranstitionCardSelection();
	}
	
	private void PanelDismissedForward(){
		// Cancels a delayed bring-in that is still waiting, so it cannot play "Bring In Forward"
		// after this dismissal.
		StopCoroutine( "BringInForward" );
		_panelDismissedForward = true;
		_uiPanel.StartTransition( "Dismiss Back" );

		if(OnStartedTranstitionCardSelection != null)
			OnStartedTranstitionCardSelection();
	}

	private void PanelBringInBack(){
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition("Bring In Back");

		if(OnStartedTranstitionCardSelection != null)
			OnStartedTranstitionCardSelection();
	}

}
