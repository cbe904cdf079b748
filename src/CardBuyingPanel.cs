using UnityEngine;

/// <summary>
/// Shows the one bought card chosen on the small card list, with all other cards moved off screen.
/// </summary>
public class CardBuyingPanel : MonoBehaviour {

	//Exposed variables
	public GameObject[] cards = new GameObject[10];				//Reference the cards
	
	//Safe internal variables
	private UIPanel _uiPanel;										//The UIPanel attached to this prefab
	private Vector3 _safePosition = new Vector3(0,100,0);         //The safe position for the UIPanel
	private Vector3 _cardDefaultPosition = new Vector3(0,0,-1);  //The position where the cards should be when inplay
	private Vector3 _cardOfScreenPosition = new Vector3(0,100,0);	//The position where the cards should be when off screen

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		CardSmallControl.OnCallSelectedCard += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		CardSmallControl.OnCallSelectedCard -= PanelBringInForward;
    }
    
    /// <summary>
    /// Hides every card at start so none shows before a card is chosen; a null slot throws here.
    /// </summary>
    private void Start(){
    	for( int i = 0; i < cards.Length; i++ ){
    		cards[i].transform.localPosition = _cardOfScreenPosition;
    	}
    
    	transform.position = _safePosition;
    }
    
    //When the transition completes
    private void TransitionComplete(EZTransition _trans){
    	_uiPanel.transform.position = _safePosition;
    }

	//When the back button is pressed
	private void BackButtonPressed(){
		// Back returns from buying to card selection, but only in the CardBuying state.
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardBuying ){
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallCardSelectionPanel();
		}
	}
	
	//Brings the panel in bypassing all the checks
	private void PanelBringInForward( int cardID ){
		//Brings the selected card in front
		for( int i = 0; i < 10; i++ ){
			//If it matches the correct card
			if( i == cardID ){
				cards[cardID].transform.localPosition = _cardDefaultPosition;
			}
			else{
				//Otherwise hide it
				cards[i].transform.localPosition = _cardOfScreenPosition;
			}
		}
	
		_uiPanel.StartTransition( "Bring In Forward" );
	}
	
	private void PanelDismissBack(){
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
