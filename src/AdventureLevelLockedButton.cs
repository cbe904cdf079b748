/*
 * Locked level tile that answers a tap during any world's level selection with only the error
 * sound, when one is set, and does nothing else.
 */
using UnityEngine;

public class AdventureLevelLockedButton : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.LockedLevelDelegate);
	}

	private void LockedLevelDelegate(ref POINTER_INFO ptr)
	{
		// Taps outside the three level selection states are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World1LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World2LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World3LevelSelection))
		{
			if (MainMenuManager.Instance.sfxButtonError != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButtonError, 1f);
			}
		}
	}
}
