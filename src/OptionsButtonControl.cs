/*
 * Opening-screen button that opens the options panel when tapped in the opening state and plays
 * the button sound if one is set. It takes gamepad focus in Start and again each time the opening
 * panel is called.
 */
using UnityEngine;

public class OptionsButtonControl : MonoBehaviour
{
	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallOpening += this.Focus;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallOpening -= this.Focus;
	}

	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.OptionsDelegate);
		this.Focus();
	}

	private void OptionsDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Opening)
		{
			GuiManagerMainMenu.Instance.CallOptionsPanel();
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}

	private void Focus()
	{
		UIGamepadManager.instance.HoverFocusTo(base.gameObject);
	}
}
