/*
 * Opens the second world's level list when tapped while the main menu is in WorldSelection, then
 * plays MainMenuManager's click sound if one is assigned. Unlike World1ButtonControl, it never
 * takes gamepad focus.
 */
using UnityEngine;

public class World2ButtonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public World2ButtonControl()
	{
		// This is a constructor.
	}

	// Private Methods.
	//==================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(World2Delegate);
	}

	private void World2Delegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Taps in any other menu state do nothing.
			if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.WorldSelection)
			{
				UnitySingleton<GuiManagerMainMenu>.Instance.CallWorld2Levels();

				if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
				}
			}
		}
	}
}
