/*
 * Initialises the Chartboost SDK on Android at startup unless ad-free mode has been unlocked.
 */
using UnityEngine;
using Prime31;

public class AdInitManager : MonoBehaviour {

	void Awake () {
		if(!SaveData.GetBool("HasUnlockedADFreeMode"))
		{
			ChartboostAndroid.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
			ChartboostAndroid.setImpressionsUseActivities(true);
		}
	}
}
