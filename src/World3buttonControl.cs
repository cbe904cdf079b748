/*
 * Opens the third world's level list when tapped while the main menu is in WorldSelection, then
 * plays MainMenuManager's click sound if one is assigned. It never takes gamepad focus.
 */
using UnityEngine;

public class World3buttonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public World3buttonControl()
	{
		// This is a constructor.
	}

	// Private Methods.
	//==================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(World3Delegate);
	}

	private void World3Delegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Taps in any other menu state do nothing.
			if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.WorldSelection)
			{
				UnitySingleton<GuiManagerMainMenu>.Instance.CallWorld3Levels();

				if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
				}
			}
		}
	}
}
