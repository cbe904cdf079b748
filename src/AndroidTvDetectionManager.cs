/*
 * Asks Android's UI mode service through JNI at startup and stores whether the device is in
 * television mode under AndroidTvModeOn. False is written otherwise, so an earlier stored value is
 * replaced.
 */
using UnityEngine;

public class AndroidTvDetectionManager : MonoBehaviour {

	void Awake () {

		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		
		AndroidJavaClass uiManagerClass = new AndroidJavaClass("android.content.Context");
		// Context.UI_MODE_SERVICE names the service passed to getSystemService.
		AndroidJavaObject UI_MODE_SERVICE = uiManagerClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
		AndroidJavaObject uiManager = currentActivity.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);
		
		
		int current_ui_mode = uiManager.Call<int>("getCurrentModeType");
		
		AndroidJavaClass configurationClass = new AndroidJavaClass("android.content.res.Configuration");
		
		
		int UI_MODE_TYPE_TELEVISION = configurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

		if(UI_MODE_TYPE_TELEVISION == current_ui_mode)
		{
			SaveData.SetBool ("AndroidTvModeOn",true);
		} else {
			SaveData.SetBool ("AndroidTvModeOn",false);
		}

	}
}
