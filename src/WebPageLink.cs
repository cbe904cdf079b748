/*
 * Options button that calls CallWebSite and plays the button sound if one is set when tapped in
 * the options state. At start it registers its handler, then deactivates itself.
 */
using UnityEngine;

public class WebPageLink : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.WebSiteDelegate);
		base.gameObject.SetActive(false);
	}

	private void WebSiteDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			MainMenuManager.Instance.CallWebSite();
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
