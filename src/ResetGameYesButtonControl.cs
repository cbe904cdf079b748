/*
 * Confirms a game reset: when the main menu is in its ResetGame state, a tap calls
 * GuiManagerMainMenu.ResetGame and plays the click sound. Whenever the menu raises its reset-panel
 * event, gamepad hover focus moves to this button, so a controller user starts on it.
 */
using UnityEngine;

public class ResetGameYesButtonControl : MonoBehaviour
{
    // Public Methods.
    //=================
    public ResetGameYesButtonControl()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
    private void OnEnable()
    {
        GuiManagerMainMenu.OnCallResetPanel += Focus;
    }

    private void OnDisable()
    {
        GuiManagerMainMenu.OnCallResetPanel -= Focus;
    }

    // Private Methods.
    //==================
    private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(ResetGameYesDelegate);
    }

    private void ResetGameYesDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Taps outside the ResetGame state are ignored.
            if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ResetGame)
            {
                UnitySingleton<GuiManagerMainMenu>.Instance.ResetGame();

                if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Runs on OnCallResetPanel only while this component is enabled; if it is disabled when the
    /// panel opens, focus is not moved.
    /// </summary>
    private void Focus()
    {
        UIGamepadManager.instance.HoverFocusTo(gameObject);
    }
}
