/*
 * Makes the achievement button open the achievement panel on a tap while the main menu is in its
 * opening state, and play the button sound when one is set; once Start has registered the tap
 * handler, the button hides its own GameObject.
 */
using UnityEngine;

public class AchievementButtonControl : MonoBehaviour 
{	
	void Start ()
	{
	    Debug.Log("AchievementButtonControl");
	    
	    IUIObject inputObj = (IUIObject)GetComponent( typeof( IUIObject ) );
        // The handler is registered first, and then the button hides itself until other code
        // activates it again.
        inputObj.AddInputDelegate( AchievementDelegate );
        
        //Disable Gameobject
        this.gameObject.SetActive(false);
	}
	
	void AchievementDelegate( ref POINTER_INFO ptr )
	{
        // Only acts from the opening state, so taps during other panels are ignored.
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.Opening) 
        {
        	UnitySingleton<MainMenuManager>.Instance.CallAchievementPanel();
        	
        	if( UnitySingleton<MainMenuManager>.Instance.sfxButton != null )
        	{
    			UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f );
    		}
        }
	}
}
