/*
 * Options button that opens the controller configuration panel, or the Android TV joypad graphic
 * panel when AndroidTvModeOn is saved as true. It hides itself when a joystick connects outside
 * Android TV mode, and shows itself again on disconnect or in that mode.
 */
using UnityEngine;

public class ConfigureControlsButton : MonoBehaviour
{
	private void OnEnable()
	{
		CheckForControllers.OnConnectedJoystick += this.JoystickConnected;
	}

	private void OnDisable()
	{
		CheckForControllers.OnConnectedJoystick -= this.JoystickConnected;
	}

	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.ConfigureControlsDelegate);
	}

	private void ConfigureControlsDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			// The two branches cover both values of the same flag, so exactly one panel opens per
			// tap.
			if (!SaveData.GetBool("AndroidTvModeOn", false))
			{
				GuiManagerMainMenu.Instance.CallConfigureControlerPanel();
			}
			else if (SaveData.GetBool("AndroidTvModeOn", false))
			{
				GuiManagerMainMenu.Instance.CallAndroidTvJoyPadGraphicPanel();
			}
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}

	private void JoystickConnected(bool connected)
	{
		if (connected && !SaveData.GetBool("AndroidTvModeOn", false))
		{
			// Each change touches the button mesh, its collider and the mesh of the first
			// SpriteText found on it or its children, so all three stay in step.
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
			base.gameObject.GetComponentInChildren<SpriteText>().gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
		else if (!connected || SaveData.GetBool("AndroidTvModeOn", false))
		{
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.GetComponent<BoxCollider>().enabled = true;
			base.gameObject.GetComponentInChildren<SpriteText>().gameObject.GetComponent<MeshRenderer>().enabled = true;
		}
	}
}
