/*
 * Handles the quit dialog's "yes" button by asking the main menu manager to quit the game.
 */
using UnityEngine;

public class QuitGameYesButtonControl : MonoBehaviour
{
    void Start ()
    {
        IUIObject obj = GetComponent(typeof(IUIObject)) as IUIObject;
        obj.AddInputDelegate(QuitGameYesDelegate);
	}

    void QuitGameYesDelegate(ref POINTER_INFO ptr)
    {
        // Taps in any state other than QuitGame are ignored, so the button does nothing while the
        // dialog is away.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.QuitGame)
        {
            MainMenuManager.Instance.QuitGame();
            if (MainMenuManager.Instance.sfxButton != null)
            {
                AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1.0f);
            }   
        }
    }
}
