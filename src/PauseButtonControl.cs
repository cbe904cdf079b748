/*
 * Pauses a running game on tap: moves GuiManager from Running to Pausing and asks GameManager to
 * pause, with no click sound.
 */
using UnityEngine;

public class PauseButtonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public PauseButtonControl()
	{
		// This is a constructor.
	}

	// Unity Methods.
	//================
	private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(PauseButtonDelegate);
    }

	private void PauseButtonDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Because of the Running check, a second tap cannot pause twice. ResumeButtonControl
            // sets the state back to Running.
            if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Running)
            {
                UnitySingleton<GuiManager>.Instance.guiState = GuiManager.GuiState.Pausing;
                UnitySingleton<GameManager>.Instance.PauseGame();
            }
        }
    }
}
