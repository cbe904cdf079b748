/*
 * Options button that opens the reset panel when tapped in the options state and plays the button
 * sound if one is set; taps in other states are ignored.
 */
using UnityEngine;

public class ResetGameButtonControl : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.ResetGameDelegate);
	}

	private void ResetGameDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			GuiManagerMainMenu.Instance.CallResetPanel();
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
