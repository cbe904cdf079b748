/*
 * Polls the joystick names once a second and raises OnConnectedJoystick only when the connected
 * state flips, changing the screen sleep timeout at the same time. Polling stops while the game is
 * paused and restarts on resume, and Awake parents the object under the Managers-tagged object.
 */
using UnityEngine;
using System.Collections;

public class CheckForControllers : MonoBehaviour {
	public bool joystickConnected = false;
	
	private float _searchPeriod = 1.0f;
	
	public static event System.Action<bool> OnConnectedJoystick;
	
	private void Awake() {
		ParentToSelectedObject.ParentToObjectWithTag(this.transform, "Managers");
	}
	
	private void OnEnable() {
		GameManager.OnPauseTheGame += GamePaused;
	}
	
	private void OnDisable() {
		GameManager.OnPauseTheGame -= GamePaused;
	}
	
	private void Start() {
		StartCoroutine("CheckForControllersRoutine");
	}
	
	private IEnumerator CheckForControllersRoutine() {
		while(true) {
			// An unplugged controller may leave an empty name in its slot, so only named ones count.
			string[] controllers = System.Array.FindAll(Input.GetJoystickNames(), name => name != "");
			if(joystickConnected == false && controllers.Length > 0) {
				joystickConnected = true;
				if(OnConnectedJoystick != null) OnConnectedJoystick(true);
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen awake while a controller
        // is in use; -2 is SleepTimeout.SystemSetting, which hands the timeout back to the device.
        Screen.sleepTimeout = -1;

			}else if(joystickConnected == true && controllers.Length == 0) {
				joystickConnected = false;
				if(OnConnectedJoystick != null) OnConnectedJoystick(false);
        Screen.sleepTimeout = -2;
			}
      yield return new WaitForSeconds(_searchPeriod);
		}
	}
	
	private void GamePaused(bool paused) {
		if(paused) StopCoroutine("CheckForControllersRoutine");
		else StartCoroutine("CheckForControllersRoutine");
	}
}
