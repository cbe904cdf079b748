/*
 * Handles main-menu actions: scene loads, save reset, external links, achievements and quitting. A
 * scene load raises OnLoadLevel, waits half a second, loads the scene and passes the level name to
 * the Android activity. Google Play Games sign-in events drive one authentication retry and reopen
 * achievements after a sign-in that the panel requested. In ad-free mode, quitting goes straight
 * to the Android exit call; otherwise it raises OnQuitGame, and exit happens when the ad manager
 * raises QuitGame.
 */
using System;
using System.Collections;
using UnityEngine;
using Prime31;
public class MainMenuManager : UnitySingleton<MainMenuManager>
{
	public static event Action OnLoadLevel;
	public static event Action OnQuitGame;
	
	public AudioClip sfxButton;
	public AudioClip sfxButtonError;

	public AudioClip sfxBuyCard;
	public AudioClip sfxCardFocus;
	public AudioClip[] sfxCardSpesific;

	bool _signInRequested=false;
	int _requestCount=0;

	void OnEnable(){
		AdManager.QuitGame+=Quit;
		GPGManager.authenticationFailedEvent += AuthenticateFailed;
		GPGManager.authenticationSucceededEvent += AuthenticateSucceed;
		GPGManager.userSignedOutEvent += SignedOut;
	}
	void OnDisable(){
		AdManager.QuitGame-=Quit;
		GPGManager.authenticationFailedEvent -= AuthenticateFailed;
		GPGManager.authenticationSucceededEvent -= AuthenticateSucceed;
		GPGManager.userSignedOutEvent -= SignedOut;
	}
	public void LoadlLevel(string levelName){
		string _levelName=levelName;
		// The first level is reached through the intro scene instead.
		if(levelName=="World1_1"){
			_levelName="Intro";
		}
		StartCoroutine(LoadLevelRoutine(_levelName));
	}
	public void ResetGame(){
		Debug.Log("MainMenuManager.ResetGame");
		// The ad-free flag is read before DeleteAll and written back afterwards, so a reset keeps
		// the purchase.
		bool _adFreeMode= SaveData.GetBool("HasUnlockedADFreeMode",false);
		SaveData.DeleteAll();
		SaveData.SetBool("HasUnlockedADFreeMode",_adFreeMode,false);
		SaveData.Save();
		StartCoroutine(LoadLevelRoutine("MainMenu"));
	}
	public void CallWebSite(){
		Application.OpenURL("http://www.game-site.example");
	}
	public void CallSoundtrackOnYoutube(){
		Application.OpenURL("https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
	}
	public void CallAchievementPanel(){
		PlayGameServices.showAchievements();
		// If the user is not signed in, authentication starts, and the request flag makes a later
		// success open achievements again. The retry count is reset on each request.
		if( !PlayGameServices.isSignedIn()){
			PlayGameServices.authenticate();
			_signInRequested=true;
			_requestCount=0;
		}
	}
	public void CallFacebookPage(){
		Application.OpenURL("http://www.facebook.com/examplegamepage");
	}
	
	public void CallTwitterPage(){
		Application.OpenURL("http://www.twitter.com/examplegamepage");
	}
	public void QuitGame(){
		Debug.Log("MainMenuManager.QuitGame");
		GuiManagerMainMenu.Instance.menuState= GuiManagerMainMenu.MenuState.Quitting;
		if(SaveData.GetBool("HasUnlockedADFreeMode",false)){
			Quit();
		}else if(OnQuitGame!=null){
			OnQuitGame();
		}
	}
	IEnumerator LoadLevelRoutine(string levelName){
		if(OnLoadLevel!=null){
			OnLoadLevel();
		}
		// LoadLevel does not stop this coroutine, so the lines after it still run and the activity
		// call receives the level name.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(levelName);
		Debug.Log("MainMenuManager.LoadLevelRoutine:"+levelName);
		var _unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var _currentActivity = _unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		_currentActivity.Call( "purchaseUnlockLevel",levelName );
	}
	void Quit(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jc.GetStatic<AndroidJavaObject>("currentActivity").Call("exitGame");
	}
	void AuthenticateFailed( string error )
	{
		// Only the first failure since the count was last reset triggers one more authenticate
		// call.
		if(_requestCount==0){
			_requestCount++;
			PlayGameServices.authenticate();
		}
	}
	void SignedOut(){
		SaveData.SetBool("UserSignedOut",true,false);
	}
	void AuthenticateSucceed(string strg ){
		if(_signInRequested){
			PlayGameServices.showAchievements();
		}
	}
}
