/*
 * Leaves button-configuration mode on tap: raises a static exit event and plays a click sound,
 * with a different gate in each scene. In the scene named "MainMenu" it acts only while
 * GuiManagerMainMenu is in ConfigureControls. Elsewhere it acts only in GuiManager's
 * ConfiguringButtons state and sets the state back to Pausing itself, the reverse of
 * ConfigureButtonsControl.
 */
using UnityEngine;

public class ConfirmButtonControl : MonoBehaviour
{
    // Public Fields.
    //================
    public static event System.Action OnExitConfigureButtons;

    // Public Methods.
    //=================
    public ConfirmButtonControl()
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
            if (Application.loadedLevelName == "MainMenu")
            {
                // The main menu state is not changed here. Whatever listens to
                // OnExitConfigureButtons has to move the menu out of ConfigureControls, or each
                // later tap raises the event again.
                if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ConfigureControls)
                {
                    if (OnExitConfigureButtons != null)
                    {
                        OnExitConfigureButtons();
                    }

                    if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                    {
                        UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                    }
                }
            }
            else if (Application.loadedLevelName != "MainMenu")
            {
                if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.ConfiguringButtons)
                {
                    // Pausing is set before the event is raised, so subscribers already see the
                    // pause state. It also lets ConfigureButtonsControl respond again, because it
                    // acts only from Pausing.
                    UnitySingleton<GuiManager>.Instance.guiState = GuiManager.GuiState.Pausing;
                    
                    if (OnExitConfigureButtons != null)
                    {
                        OnExitConfigureButtons();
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
