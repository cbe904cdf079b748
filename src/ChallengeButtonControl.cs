/*
 * Game type button that opens the challenge mode levels panel when tapped during game type
 * selection and plays the button sound if one is set; taps in other states are ignored.
 */
using UnityEngine;

public class ChallengeButtonControl : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.ChallengeDelegate);
	}

	private void ChallengeDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.GameTypeSelection)
		{
			GuiManagerMainMenu.Instance.CallChallengeModeLevelsPanel();
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
