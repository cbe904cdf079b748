/*
 * Plays "Dismiss Back" on the fade UIPanel once at Start, and "Bring In Forward" whenever
 * MainMenuManager raises OnLoadLevel.
 */
using UnityEngine;

public class FadeToBlackMainMenuPanelControl : MonoBehaviour {

	//Safe internal variables
	private UIPanel _panel;									//The UIPanel attached to this prefab
	
	private void Awake(){
		// Awake runs before Start, so _panel is already set when Start plays the dismissal.
		_panel = GetComponent<UIPanel>();
	}
	
	private void Start(){
		PanelDismissBack();
	}
	
	private void OnEnable(){
		MainMenuManager.OnLoadLevel += PanelBringInForward;
    }
    
    private void OnDisable(){
    	MainMenuManager.OnLoadLevel -= PanelBringInForward;
    }
    
    private void PanelBringInForward(){
    	_panel.StartTransition( "Bring In Forward" );
    }
    
    private void PanelDismissBack(){
    	_panel.StartTransition( "Dismiss Back" );
    }
	
}
