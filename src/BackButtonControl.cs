/*
 * Sends taps on the back button to GuiManagerMainMenu.OnPressBackButton, except while the menu is
 * resetting or loading a level, and plays the button sound when one is set. A connected joystick
 * hides the button, and a disconnected one shows it again. The joystick subscription lasts only
 * while the object is enabled, so a disabled button misses connection changes and keeps its last
 * look.
 */
using UnityEngine;

public class BackButtonControl : MonoBehaviour 
{
	void OnEnable()
	{
		CheckForControllers.OnConnectedJoystick += JoystickConnected;
	}
	
	void OnDisable()
	{
		CheckForControllers.OnConnectedJoystick -= JoystickConnected;
	}
	
	void Start()
	{
	    IUIObject inputObj = (IUIObject)GetComponent( typeof( IUIObject ) );
        inputObj.AddInputDelegate( BackButtonDelegate );
	}
	
	void BackButtonDelegate( ref POINTER_INFO ptr )
	{
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) 
        {
        	// Taps in any other state, including card panels, go through to the back handler.
        	if( UnitySingleton<GuiManagerMainMenu>.Instance.menuState != GuiManagerMainMenu.MenuState.Resetting && 
        		UnitySingleton<GuiManagerMainMenu>.Instance.menuState != GuiManagerMainMenu.MenuState.LevelLoading )
        	{
        		UnitySingleton<GuiManagerMainMenu>.Instance.OnPressBackButton();		
        		
        		if( UnitySingleton<MainMenuManager>.Instance.sfxButton != null )
        		{
    				UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f );
    			}
        	}
        }
	}
	
	void JoystickConnected( bool connected )
	{
		if( connected )
		{
			// Hiding the renderer and switching off the collider together make the button both
			// invisible and untappable while a controller drives the menu.
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			this.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
