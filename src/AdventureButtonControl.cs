/*
 * Main-menu button that, when tapped while the menu is in game type selection, opens the world
 * selection panel and plays the button sound if one is set. It also takes gamepad hover focus
 * whenever the menu raises its game type selection event.
 */
using UnityEngine;

public class AdventureButtonControl : MonoBehaviour
{
	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallGameTypeSelection += this.Focus;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallGameTypeSelection -= this.Focus;
	}

	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.AdventureDelegate);
	}

	private void AdventureDelegate(ref POINTER_INFO ptr)
	{
		// Taps in any other menu state are ignored, so the button does nothing while another panel
		// is showing.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.GameTypeSelection)
		{
			GuiManagerMainMenu.Instance.CallWorldSelectionPanel();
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
