/*
 * Moves the pause menu into button-configuration mode when tapped, raises a static event about it
 * and plays a click sound. Taps count only while GuiManager reports Pausing. The click sound comes
 * from GuiManager in game scenes and from MainMenuManager in the scene named "MainMenu". The
 * button's visibility follows CheckForControllers' connection event while this component is
 * enabled.
 */
using UnityEngine;

public class ConfigureButtonsControl : MonoBehaviour
{
    // Public Fields.
    //================
    public static event System.Action OnEnterConfigureButtons;

	// Public Methods.
	//=================
	public ConfigureButtonsControl()
    {
        // This is a constructor.
    }

	// Unity Methods.
	//================
	private void OnEnable()
    {
        CheckForControllers.OnConnectedJoystick += JoystickConnected;
    }

    private void OnDisable()
    {
        CheckForControllers.OnConnectedJoystick -= JoystickConnected;
    }

	// Private Methods.
	//==================
	private void Start()
	{
		IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
		button.AddInputDelegate(ConfigureDelegate);
	}

	private void ConfigureDelegate(ref POINTER_INFO ptr)
	{
		// Touch up.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// The state is changed before the event is raised, so subscribers already see
			// ConfiguringButtons. Further taps do nothing until the state is Pausing again, which
			// ConfirmButtonControl sets on exit.
			if (UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Pausing)
			{
                UnitySingleton<GuiManager>.Instance.guiState = GuiManager.GuiState.ConfiguringButtons;

                if (OnEnterConfigureButtons != null)
                {
                    OnEnterConfigureButtons();
                }

                // The scene name only selects the sound source. The state check above reads
                // GuiManager in both scenes, so in "MainMenu" the MainMenuManager sound plays only
                // when GuiManager is in Pausing there.
                if (Application.loadedLevelName != "MainMenu")
                {
                    if (UnitySingleton<GuiManager>.Instance.sfxButton != null)
                    {
                        UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<GuiManager>.Instance.sfxButton, 1.0f);
                    }
                }
                else if (Application.loadedLevelName == "MainMenu")
                {
                    if (UnitySingleton<MainMenuManager>.Instance.sfxButton != null)
                    {
                        UnitySingleton<AudioManager>.Instance.PlayOneShot(UnitySingleton<MainMenuManager>.Instance.sfxButton, 1.0f);
                    }
                }
			}
		}
	}

    /// <summary>
    /// A connected joystick disables the mesh renderer, the collider (so the button can no longer
    /// be tapped) and the renderer of the child label found through
    /// GetComponentInChildren&lt;SpriteText&gt;. A false value turns all three back on.
    /// </summary>
    private void JoystickConnected(bool connected)
    {
        if (connected == true)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponentInChildren<SpriteText>().gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.GetComponent<BoxCollider>().enabled = true;
            gameObject.GetComponentInChildren<SpriteText>().gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
