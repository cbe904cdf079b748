/*
 * Opens the first world's level list when tapped during world selection and plays the click sound.
 * It also takes gamepad hover focus whenever the main menu raises its world-selection event. The
 * subscription follows the component's enabled state.
 */
using UnityEngine;

public class World1ButtonControl : MonoBehaviour
{
	// Public Methods.
	//=================
	public World1ButtonControl()
	{
		// This is a constructor.
	}

	// Unity Methods.
	//================
	private void OnEnable()
    {
        GuiManagerMainMenu.OnCallWordSelection += Focus;
    }

    private void OnDisable()
    {
        GuiManagerMainMenu.OnCallWordSelection -= Focus;
    }

	// Private Methods.
	//==================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(World1Delegate);
	}

	private void World1Delegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Taps in other menu states are ignored, so the list cannot be opened from another
			// panel.
			if (UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.WorldSelection)
			{
				UnitySingleton<GuiManagerMainMenu>.Instance.CallWorld1Levels();

				if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
				}
			}
		}
	}

    /// <summary>
    /// Because this runs on every OnCallWordSelection event, this button gets the gamepad focus
    /// when the world panel is called.
    /// </summary>
    private void Focus()
    {
        UIGamepadManager.instance.HoverFocusTo(gameObject);
    }
}
