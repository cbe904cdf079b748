/*
 * On tap, raises a static reset event for the button configuration and plays a click sound. In the
 * "MainMenu" scene it responds only in GuiManagerMainMenu's ConfigureControls state, and elsewhere
 * only in GuiManager's ConfiguringButtons state. Unlike ConfirmButtonControl it never changes
 * either state, so configuration mode stays open after a reset.
 */
using UnityEngine;

public class ResetButtonControl : MonoBehaviour
{
    // Public Fields.
    //================
    public static event System.Action OnResetConfigureButtons;

    // Public Methods.
    //=================
	public ResetButtonControl()
    {
        // This is a constructor.
    }

    // Private Methods.
    //==================
    private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(ConfigureDelegate);
    }

    private void ConfigureDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The two branches cover every scene; the scene name decides which manager holds the
            // state to check and the click sound to play.
            if (Application.loadedLevelName == "MainMenu")
            {
                if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ConfigureControls)
                {
                    if (OnResetConfigureButtons != null)
                    {
                        OnResetConfigureButtons();
                    }

                    if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                    {
                        UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                    }
                }
            }
            else if (Application.loadedLevelName != "MainMenu")
            {
                // Each tap in this state raises the event again and plays the sound again.
                if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.ConfiguringButtons)
                {
                    if (OnResetConfigureButtons != null)
                    {
                        OnResetConfigureButtons();
                    }

                    if (UnitySingleton<GuiManager>.Instance.sfxButton != null)
                    {
                        UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<GuiManager>.Instance.sfxButton, 1.0f);
                    }
                }
            }
        }
    }	
}
