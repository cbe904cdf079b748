/*
 * Keeps the first child MeshRenderer hidden unless a joystick is connected: Awake disables it, and
 * each OnConnectedJoystick event turns it on or off after that.
 */
using UnityEngine;

public class ButtonsJoyPadLetterState : MonoBehaviour {
	
	private void Awake() {
		gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
	}
	
	private void OnEnable() {
		CheckForControllers.OnConnectedJoystick += JoystickConnected;
	}
	
	private void OnDisable() {
		CheckForControllers.OnConnectedJoystick -= JoystickConnected;
	}
	
	private void JoystickConnected(bool connected) {
		if(connected) {
			gameObject.GetComponentInChildren<MeshRenderer>().enabled = true;
		}else {
			gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
		}
	}
}
