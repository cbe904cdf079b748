/*
 * Handles the quit dialog's "no" button. A tap while the menu is in the QuitGame state goes
 * through the manager's back-button handling. Gamepad hover moves to this button whenever the quit
 * panel is called.
 */
using UnityEngine;

public class QuitGameNoButtonControl : MonoBehaviour
{
    void OnEnable()
    {
        GuiManagerMainMenu.OnCallQuitPanel += Focus;
    }

    void OnDisable()
    {
        GuiManagerMainMenu.OnCallQuitPanel -= Focus;
    }

    void Start ()
    {
        IUIObject obj = GetComponent(typeof(IUIObject)) as IUIObject;
        obj.AddInputDelegate(QuitGameNoDelegate);
	}

    void QuitGameNoDelegate(ref POINTER_INFO ptr)
    {
        // Only taps count, and only in the QuitGame state; other pointer events and other states
        // are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.QuitGame)
        {
            GuiManagerMainMenu.Instance.OnPressBackButton();
            // The click sound plays after the action and only if one is assigned.
            if (MainMenuManager.Instance.sfxButton != null)
            {
                AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1.0f);
            }   
        }
    }

    void Focus()
    {
        UIGamepadManager.instance.HoverFocusTo(gameObject);
    }
}
