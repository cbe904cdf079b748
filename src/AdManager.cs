/*
 * Shows Chartboost or AdMob interstitials whenever a level is left and before quitting. Chartboost
 * is cached first, and a failed cache is retried after 2 seconds up to 3 times. After that, AdMob
 * is requested; if nothing is ready 30 seconds later, the Chartboost retries start over. Leaving a
 * boss level shows an ad only every fifth time, counted in stored data. The object removes itself
 * when ad-free mode is unlocked or bought.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System;

public class AdManager : MonoBehaviour {

	/// <summary>
	/// Raised when quitting should proceed: after a quit ad is dismissed, or at once when none is
	/// ready.
	/// </summary>
	public static event Action QuitGame;
	
	/// <summary>
	/// Set on leaving a level; it blocks the AdMob timeout fallback to Chartboost.
	/// </summary>
	bool _isLoadingLevel;
	/// <summary>
	/// Makes the next ad dismissal raise QuitGame.
	/// </summary>
	bool _isQuitting;

	int _defaultForceToCacheCBCount;
	string _cacheLocation = "InGame";

	/// <summary>
	/// Remaining Chartboost cache retries, restored to the default when AdMob yields nothing.
	/// </summary>
	int _forceToCacheCBCount = 3;

	int _bossLevelAdRequestThreshold = 5;

	void Awake () {
		if(SaveData.GetBool("HasUnlockedADFreeMode"))
		{
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so the return stops the rest of Awake.
			return;
		}

		_defaultForceToCacheCBCount = _forceToCacheCBCount;
	}

	void OnEnable () {

		GameManager.OnLoadMainMenu += LoadLevel;
		GameManager.OnLoadNextLevel += LoadLevel;
		GameManager.OnResettingLevel += LoadLevel;
		GameManager.OnRestartLevel += LoadLevel;
		GameManager.OnLoadLevel += LoadLevel;

		MainMenuManager.OnQuitGame += Quit;

		ChartboostAndroidManager.didCacheInterstitialEvent += Cached;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += CB_DidFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += CB_DidDismissInterstitialEvent;

		AdMobAndroidManager.interstitialReceivedAdEvent += AdMobCached;
		AdMobAndroidManager.interstitialDismissingScreenEvent += ADMOB_InterstitialDismissingScreenEvent;

		IAPManager.OnPurchaseAdFreeMode += DestroyObject;
	}
	void OnDisable () {

		GameManager.OnLoadMainMenu -= LoadLevel;
		GameManager.OnLoadNextLevel -= LoadLevel;
		GameManager.OnResettingLevel -= LoadLevel;
		GameManager.OnRestartLevel -= LoadLevel;
		GameManager.OnLoadLevel -= LoadLevel;

		MainMenuManager.OnQuitGame -= Quit;

		ChartboostAndroidManager.didCacheInterstitialEvent -= Cached;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent -= CB_DidFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent -= CB_DidDismissInterstitialEvent;

		AdMobAndroidManager.interstitialReceivedAdEvent -= AdMobCached;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= ADMOB_InterstitialDismissingScreenEvent;

		IAPManager.OnPurchaseAdFreeMode -= DestroyObject;
	}

	void Start () {
		// Caches only when neither network already holds an ad.
		if (!AdMobAndroid.isInterstitialReady () && !ChartboostAndroid.hasCachedInterstitial (_cacheLocation)) {
			ChartboostAndroid.cacheInterstitial (_cacheLocation);
		} 	
	}

	IEnumerator WaitAndCacheChartboostAd () {

		yield return new WaitForSeconds(2);
		ChartboostAndroid.cacheInterstitial(_cacheLocation);
	}

	IEnumerator WaitAndCacheAdMobAd () {
		// Requests AdMob, then after 30 seconds falls back to Chartboost with retries reset if
		// still nothing is ready and no level is loading.
		AdMobAndroid.requestInterstitial ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

		yield return new WaitForSeconds(30);

		if(!AdMobAndroid.isInterstitialReady() && !ChartboostAndroid.hasCachedInterstitial(_cacheLocation) && !_isLoadingLevel)
		{
			_forceToCacheCBCount = _defaultForceToCacheCBCount;
			// Started by name so that StopCoroutine with the same name in LoadLevel can stop it.
			StartCoroutine("WaitAndCacheChartboostAd");
		}
	}

	void ShowAd () {
		// Chartboost takes priority over AdMob; with neither ready, nothing is shown.
		if (ChartboostAndroid.hasCachedInterstitial (_cacheLocation)) {
			ChartboostAndroid.showInterstitial(_cacheLocation);
		}else if(AdMobAndroid.isInterstitialReady())
		{
			AdMobAndroid.displayInterstitial();
		}
	}

	void QuitTheGame () {
		if (QuitGame != null)
			QuitGame ();
	}

	void LoadLevel(){
		_isLoadingLevel = true;
		// The scene is changing, so pending cache attempts are dropped.
		StopCoroutine("WaitAndCacheChartboostAd");
		StopCoroutine("WaitAndCacheAdMobAd");

		if(GameManager.Instance.levelPrefixName == "BossLevel"){
			// Boss exit counter, e.g. a stored 4 becomes 5, meets the threshold, resets to 0 and
			// shows an ad.
			int temp = SaveData.GetInt("BossLevelAdRequestThreshold");
			temp++;
			SaveData.SetInt("BossLevelAdRequestThreshold", temp);

			if(temp >= _bossLevelAdRequestThreshold){
				SaveData.SetInt("BossLevelAdRequestThreshold", 0);
				ShowAd();
			}
		}else{
			ShowAd();
		}
	}

	void Cached (string location) {
	}

	void AdMobCached () {
	} 

	void CB_DidFailToLoadInterstitialEvent (string location, string error)
	{
		Debug.Log("asdasdasdasd");
		// With 3 retries, the first three failures recache Chartboost and the fourth in a row
		// turns to AdMob, unless AdMob already has an ad.
		if(location == _cacheLocation && _forceToCacheCBCount > 0)
		{
			_forceToCacheCBCount--;
			StartCoroutine("WaitAndCacheChartboostAd");
		}else if(_forceToCacheCBCount <= 0 && !AdMobAndroid.isInterstitialReady())
		{

			StartCoroutine("WaitAndCacheAdMobAd");
		}
	}

	void CB_DidDismissInterstitialEvent (string location, string error)
	{
		// Only a quit in progress reacts to the dismissal.
		if (_isQuitting) {
			QuitTheGame();
			return;
		}

	}

	void ADMOB_InterstitialDismissingScreenEvent ()
	{
		if (_isQuitting) {
			QuitTheGame();
			return;
		}
	}

	/// <summary>
	/// Shows a ready interstitial first and quits when it is dismissed; with none ready it quits at once.
	/// </summary>
	void Quit () {
		_isQuitting = true;
		if (ChartboostAndroid.hasCachedInterstitial (_cacheLocation) || AdMobAndroid.isInterstitialReady ())
			ShowAd ();
		else
			QuitTheGame();
	}

	/// <summary>
	/// Runs when ad-free mode is purchased; OnDisable then removes every subscription.
	/// </summary>
	void DestroyObject () {
		Destroy(gameObject);
	}
}
