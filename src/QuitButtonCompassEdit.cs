/*
 * Changes gamepad navigation for this button. While a joystick is connected the compass has no
 * downward neighbour; otherwise pressing down leads to nextDownObject. Updates arrive through
 * CheckForControllers' connection event while this component is enabled.
 */
using UnityEngine;

public class QuitButtonCompassEdit : MonoBehaviour
{
    // Public Fields.
    //================
    public GameObject nextDownObject;

    // Private Fields.
    //=================
    private UIGamepadCompass _compass;
        
    // Public Methods.
    //=================
    public QuitButtonCompassEdit()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
    private void Awake()
    {
        _compass = GetComponent<UIGamepadCompass>();
    }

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
    private void JoystickConnected(bool connected)
    {
        if (connected == true)
        {
            // With nextDown set to null, pressing down from this button has no target.
            _compass.nextDown = null;
        }
        else
        {
            _compass.nextDown = nextDownObject;
        }
    }
}
