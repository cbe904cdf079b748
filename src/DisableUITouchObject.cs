/*
 * Hides this object's sprite whenever the joystick-connection event reports a connected joystick
 * and shows it again on disconnect, listening only while enabled.
 */
using UnityEngine;

public class DisableUITouchObject : MonoBehaviour {
    // Used since controls/pads are irrelevant if joysticks are connected.
    private SpriteRenderer _sprite;

    private void Awake() {
        _sprite = GetComponent<SpriteRenderer>();
    }

    private void OnEnable() {
        CheckForControllers.OnConnectedJoystick += JoystickConnected;
    }

    private void OnDisable() {
        CheckForControllers.OnConnectedJoystick -= JoystickConnected;
    }

    private void JoystickConnected( bool connected ) {
        _sprite.enabled = !connected;
    }
}
