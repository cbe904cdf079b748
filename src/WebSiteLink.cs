/*
 * Credits button that calls CallSoundtrackOnYoutube on a tap in the credits state and plays the
 * button sound if one is set. It takes gamepad focus each time the credits panel is called, so a
 * controller user lands on it.
 */
using UnityEngine;

public class WebSiteLink : MonoBehaviour
{
	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallCreditsPanel += this.Focus;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallCreditsPanel -= this.Focus;
	}

	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.SoundtrackDelegate);
	}

	private void SoundtrackDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Credits)
		{
			MainMenuManager.Instance.CallSoundtrackOnYoutube();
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
