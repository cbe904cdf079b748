/*
 * Returns to the main menu when tapped from the pause menu, then plays GuiManager's click sound if
 * one is assigned.
 */
using UnityEngine;

public class QuitButtonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public QuitButtonControl()
	{
		// This is a constructor.
	}

	// Unity Methods.
	//================
	private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(QuitDelegate);
    }

	private void QuitDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Only the Pausing state is accepted, so taps during play or while configuring buttons
            // do nothing.
            if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Pausing)
            {
                // The sound is requested after LoadMainMenu, so the order of the two calls matters
                // if that call changes scenes at once.
                UnitySingleton<GameManager>.Instance.LoadMainMenu();

                if (UnitySingleton<GuiManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<GuiManager>.Instance.sfxButton, 1.0f);
                }
            }
        }
    }
}
