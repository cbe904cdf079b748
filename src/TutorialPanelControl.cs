/*
 * Shows the on-screen or the joypad version of the tutorial text as controllers connect, starting
 * with the on-screen one. It parks the panel at a fixed position at start and after each dismiss
 * transition ends.
 */
using UnityEngine;

public class TutorialPanelControl : MonoBehaviour {

	public GameObject onScreenText;
	public GameObject joypadText;

	private UIPanel _uiPanel;

	private Vector3 _safePosition = new Vector3(0,100,0);

	void Awake () {

		_uiPanel = GetComponent<UIPanel>();

		EZTransition endTrans = _uiPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		// Registered once in Awake, so every completed Dismiss Back returns the panel to
		// _safePosition.
		endTrans.AddTransitionEndDelegate(TransitionComplete);

		if(joypadText != null)
		{
			joypadText.SetActive(false);
		}

	}

	void OnEnable()
	{
		CheckForControllers.OnConnectedJoystick += JoystickConnected;
	}

	void OnDisable()
	{
		CheckForControllers.OnConnectedJoystick -= JoystickConnected;
	}

	void Start () {
		transform.position = _safePosition;
	}

	void TransitionComplete (EZTransition _trans)
	{
		_uiPanel.transform.position = _safePosition;
	}

	void JoystickConnected (bool connected)
	{
		// Both objects must be set; if either is missing, nothing changes.
		if(onScreenText != null && joypadText != null)
		{
			onScreenText.SetActive(!connected);
			joypadText.SetActive(connected);
		}
	}
}
