/*
 * Brings the attached UIPanel in when GameManager raises a pause and sends it back on unpause;
 * Start first places it at y = 100.
 */
using UnityEngine;

public class BlackPanelControl : MonoBehaviour {

	UIPanel _panel;

	void Awake() {
		// Awake runs before OnEnable, so _panel is set before any pause event can reach
		// ActivatePanel.
		_panel = GetComponent<UIPanel>();
	}
	
	void Start () {
		_panel.transform.position = new Vector3(0, 100, 0);
	}
	
	void OnEnable() {
		GameManager.OnPauseTheGame += ActivatePanel;
	}
	
	void OnDisable() {
		GameManager.OnPauseTheGame -= ActivatePanel;
	}
	
	void ActivatePanel(bool paused) {
		if (paused) {
			PanelBringInForward();
		} else {
			PanelDismissBack();
		}
	}
	
	void PanelBringInForward() {
		_panel.StartTransition("Bring In Forward");
	}
	
	void PanelDismissBack() {
		_panel.StartTransition("Dismiss Back");
	}

}
