/*
 * Options button that calls CallTwitterPage on a tap in the options state. At start it registers
 * its handler, then deactivates itself, so it stays hidden unless something reactivates it.
 */
using UnityEngine;

public class TwitterButtonControl : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.TwitterDelegate);
		base.gameObject.SetActive(false);
	}

	private void TwitterDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			MainMenuManager.Instance.CallTwitterPage();
		}
	}
}
