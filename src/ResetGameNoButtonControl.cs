/*
 * Cancels the reset-game confirmation: a tap while the main menu is in its ResetGame state calls
 * the menu's back action and plays the click sound.
 */
using UnityEngine;

public class ResetGameNoButtonControl : MonoBehaviour
{
    // Public Methods.
    //=================
    public ResetGameNoButtonControl()
    {
        // This is a constructor.
    }

    // Private Methods.
    //==================
    private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(ResetGameNoDelegate);
    }

    private void ResetGameNoDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Taps in any other menu state are ignored, so the back action runs only from the
            // confirmation.
            if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.ResetGame)
            {
                // The menu's own back handling is reused, so no state is set here.
                UnitySingleton<GuiManagerMainMenu>.Instance.OnPressBackButton();

                if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                }
            }
        }
    }
}
