/*
 * Options button that calls CallFacebookPage on a tap in the options state. At start it registers
 * its handler, then deactivates itself and its children.
 */
using UnityEngine;

public class FB_ButtonControl : MonoBehaviour
{
	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.FbButtonDelegate);
		base.gameObject.SetActiveRecursively(false);
	}

	private void FbButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			MainMenuManager.Instance.CallFacebookPage();
		}
	}
}
