/*
 * Restarts the level from the pause menu: a tap while GuiManager is Pausing calls
 * GameManager.RestartLevel, then plays GuiManager's click sound if one is assigned.
 */
using UnityEngine;

public class RestartControlButton : MonoBehaviour
{
	// Public Methods.
	//=================
	public RestartControlButton()
    {
        // This is a constructor.
    }

	// Unity Methods.
	//================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(RestartDelegate);
	}

	private void RestartDelegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// This method does not change guiState itself.
			if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Pausing)
			{
				UnitySingleton<GameManager>.Instance.RestartLevel();

				if (UnitySingleton<GuiManager>.Instance.sfxButton != null)
                {
                    UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<GuiManager>.Instance.sfxButton, 1.0f);
                }
			}
		}
	}
}
