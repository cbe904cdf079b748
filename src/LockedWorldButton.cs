/*
 * Gives feedback only: tapping this locked world button during world selection plays the error
 * sound and changes no menu state.
 */
using UnityEngine;

public class LockedWorldButton : MonoBehaviour
{
	// Public Methods.
	//=================
	public LockedWorldButton()
	{
		// This is a constructor.
	}

	// Private Methods.
	//==================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(World1Delegate);
	}

	private void World1Delegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Taps in any other menu state make no sound.
			if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.WorldSelection)
			{
				if (UnitySingleton<MainMenuManager>.Instance.sfxButtonError != null)
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButtonError, 1.0f);
				}
			}
		}
	}
}
