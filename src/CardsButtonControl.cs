using UnityEngine;

public class CardsButtonControl : MonoBehaviour 
{	
	void Start ()
	{
	    IUIObject inputObj = (IUIObject)GetComponent( typeof( IUIObject ) );
        inputObj.AddInputDelegate( CardsDelegate );
	}
	
	void CardsDelegate( ref POINTER_INFO ptr )
	{
        // Opens card selection only from the opening state, with the button sound when one is
        // set.
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.Opening) 
        {
        	UnitySingleton<GuiManagerMainMenu>.Instance.CallCardSelectionPanel();
        	
        	if( UnitySingleton<MainMenuManager>.Instance.sfxButton != null )
        	{
    			UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f );
    		}
        }
	}
}
