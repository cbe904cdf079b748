using UnityEngine;

public class UIGamePadCompassEnabler : MonoBehaviour {
	
	void OnEnable() {
		if (Application.loadedLevelName == "MainMenu") {
			return;
		} else {
			GameManager.OnPauseTheGame += PauseGame;
		}
	}
	
	void OnDisable() {
		if (Application.loadedLevelName == "MainMenu") {
			return;
		} else {
			GameManager.OnPauseTheGame -= PauseGame;
		}
	}
	
	void Start () {

		if (Application.loadedLevelName == "MainMenu") {
			return;
		} 
		#if UNITY_IPHONE || UNITY_ANDROID
			UIGamepadManager.instance.enabled = false;
		#else
			UIGamepadManager.instance.enabled = false;
		#endif

	}
	
	void PauseGame(bool paused) {
		if (paused) {
			UIGamepadManager.instance.enabled = true;
		} else {
			UIGamepadManager.instance.enabled = false;
		}
	}
	
}
