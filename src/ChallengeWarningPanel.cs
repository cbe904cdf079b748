using System.Collections;
using UnityEngine;

/// <summary>
/// Tells how many more villagers must be saved to unlock a locked challenge level.
/// </summary>
public class ChallengeWarningPanel : MonoBehaviour {

	//Safe internal variables
	private UIPanel _uiPanel;									//The UIPanel attached to this prefab
	private SpriteText _spriteText;								//The SpriteText for the textfield
	private int _currentSavedVillager;							//The currently savedVillager count
	private Vector3 _safePosition = new Vector3(0,100,0);		//The safe position for the UIPanel

	private void Awake(){
		_uiPanel = GetComponent<UIPanel>();
		EZTransition _tempTransition = _uiPanel.GetTransition( 3 );
		_tempTransition.AddTransitionEndDelegate( TransitionComplete );
		// Read once in Awake, so villagers saved later in this scene do not change the count
		// shown.
		_currentSavedVillager = SaveData.GetInt( "TotalVillagerCount", 0 );
	}

	private void OnEnable(){
		GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		GuiManagerMainMenu.OnDismissChallengeWarningPanel += PanelDismissBack;
		ChallengeLevelLockedButtonControl.OnCallWarningPanel += PanelBringInForward;
	}
	
	private void OnDisable(){
		GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnDismissChallengeWarningPanel -= PanelDismissBack;
		ChallengeLevelLockedButtonControl.OnCallWarningPanel -= PanelBringInForward;
    }
    
    private void Start(){
    	transform.position = _safePosition;
    	// Found in Start, so a warning event raised before Start would hit a null text field.
    	_spriteText = GetComponentInChildren<SpriteText>();
    }
    
    //When the transition completes
    private void TransitionComplete(EZTransition _trans){
    	_uiPanel.transform.position = _safePosition;
    }
    
	//Comes in with a delay coroutine
	private IEnumerator BringInForward(){
		// A zero wait still defers the transition by one frame, after the text has been set.
		yield return new WaitForSeconds(0.0f);
		_uiPanel.StartTransition( "Bring In Forward" );
	}
	
	//When the back button is pressed
	private void BackButtonPressed(){
		if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ChallengeWarning ){
			StopCoroutine( "BringInForward" );
			PanelDismissBack();
			UnitySingleton<GuiManagerMainMenu>.Instance.CallChallengeModeLevelsPanel();
		}
	}
	
	//Brings this panel in
	private void PanelBringInForward( int neededVillagerCount ){
		// Shows the shortfall: a level needing 50 with 30 saved reads 20; nothing stops a zero or
		// negative count.
		_spriteText.Text = "You need to save ''" + (neededVillagerCount - _currentSavedVillager) + "'' or more villagers\nto unlock this level";
		StartCoroutine( "BringInForward" );
	}
	
	private void PanelDismissBack(){
		StopCoroutine( "BringInForward" );
		_uiPanel.StartTransition( "Dismiss Back" );
	}
}
