/*
 * Options button that opens the credits panel when tapped in the options state and plays the
 * button sound if one is set.
 */
using UnityEngine;

public class CreditsButtonControl : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.CreditsDelegate);
		// The input handler is registered first, then the object deactivates itself, so it stays
		// hidden unless something reactivates it.
		base.gameObject.SetActive(false);
	}

	private void CreditsDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			GuiManagerMainMenu.Instance.CallCredtisPanel();
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
