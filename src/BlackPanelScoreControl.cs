/*
 * Places its UIPanel at y = 100 and brings it in once GameManager raises OnEndOfLevel; nothing
 * here ever sends it back.
 */
using UnityEngine;

public class BlackPanelScoreControl : MonoBehaviour {
	
	UIPanel _panel;

	void Awake () {
		_panel = GetComponent<UIPanel>();
	}
	
	void Start () {
		_panel.transform.position = new Vector3(0, 100, 0);
     }
	
	void OnEnable() {
		GameManager.OnEndOfLevel += PanelBringInForward;
	
	}
	
	void OnDisable() {
		GameManager.OnEndOfLevel -= PanelBringInForward;
	}
	
	void PanelBringInForward() {
		_panel.StartTransition("Bring In Forward");
	}
}
