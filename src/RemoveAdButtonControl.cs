/*
 * Opens the remove-ad panel when its button is tapped on the opening screen.
 */
using UnityEngine;

public class RemoveAdButtonControl : MonoBehaviour
{
    void Start ()
    {
        IUIObject obj = GetComponent(typeof(IUIObject)) as IUIObject;
        obj.AddInputDelegate(RemoveAdDelegate);
	}

    void RemoveAdDelegate(ref POINTER_INFO ptr)
    {
        // Taps are ignored outside the Opening state, for example while another menu panel covers
        // the screen.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Opening)
        {
            GuiManagerMainMenu.Instance.CallRemoveAdPanel();
            if (MainMenuManager.Instance.sfxButton != null)
            {
                AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1.0f);
            }   
        }
    }
}
