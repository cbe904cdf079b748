/*
 * Opens game type selection from the opening screen: while the main menu is in its Opening state,
 * the button calls CallGameTypeSelectionPanel and plays the click sound.
 */
using UnityEngine;

public class TapToStartButtonControl : MonoBehaviour
{
    // Public Methods.
    //=================
    public TapToStartButtonControl()
    {
        // This is a constructor.
    }

    // Private Methods.
    //==================
    private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(TapToStartDelegate);
    }

    private void TapToStartDelegate(ref POINTER_INFO ptr)
    {
        // Touch down.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // Unlike the other buttons this reacts to PRESS (touch down) rather than TAP, so it
            // acts as soon as the finger lands. Presses in any state other than Opening do
            // nothing.
            if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.Opening)
            {
                UnitySingleton<GuiManagerMainMenu>.Instance.CallGameTypeSelectionPanel();

                if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                }
            }
        }
    }
}
