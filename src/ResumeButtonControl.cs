/*
 * Resumes play from the pause menu: a tap while GuiManager is Pausing sets the state back to
 * Running, calls GameManager.ResumeGame and plays the click sound. It is the reverse of
 * PauseButtonControl.
 */
using UnityEngine;

public class ResumeButtonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public ResumeButtonControl()
    {
        // This is a constructor.
    }

	// Private Methods.
	//==================
	private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(ResumeDelegate);
    }

	private void ResumeDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Pausing)
            {
                // The state is switched before ResumeGame, so code run by that call already sees
                // Running, and any further tap fails the Pausing check.
                UnitySingleton<GuiManager>.Instance.guiState = GuiManager.GuiState.Running;
                UnitySingleton<GameManager>.Instance.ResumeGame();

                if (UnitySingleton<GuiManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<GuiManager>.Instance.sfxButton, 1.0f);
                }
            }
        }
    }
}
