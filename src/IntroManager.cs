/*
 * Runs the exit from the intro scene. Awake spawns the skip button, a black fade sprite and a
 * loading panel with its text, all under GuiRoot. The Y button or Skip fades the screen to black,
 * while LoadFirstLevel saves SeenIntro and, after the loading panel transition, loads World1_1.
 * The _firstLevelIsLoading flag makes the load happen only once.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : UnitySingleton<IntroManager>
{
public GameObject loadingPanel;
public GameObject loadingText;
public GameObject skipButton;
public GameObject fadeToBlackSkipObject;
Transform _guiRoot;
UIPanel _loadingPanel;
bool _firstLevelIsLoading=false;
SpriteRenderer _fadeToBlackSkip;
void Awake(){
	ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
	_guiRoot=GameObject.FindGameObjectWithTag("GuiRoot").transform;
	var _skipButton=Instantiate(skipButton,ScreenPlacement.topLeft,Quaternion.identity) as GameObject;
	var _fadeOut=Instantiate(fadeToBlackSkipObject,ScreenPlacement.center,Quaternion.identity) as GameObject;
		_fadeToBlackSkip=_fadeOut.GetComponent<SpriteRenderer>();
	var _loadingPanel=Instantiate(loadingPanel,ScreenPlacement.center,Quaternion.identity) as GameObject;
	var _loadingText=Instantiate(loadingText,ScreenPlacement.bottomRight,Quaternion.identity) as GameObject;
	this._loadingPanel=_loadingPanel.GetComponent<UIPanel>();
	_loadingPanel.transform.parent=_guiRoot;
	_loadingText.transform.parent=_loadingPanel.transform;
	_skipButton.transform.parent=_guiRoot;
	_fadeOut.transform.parent=_guiRoot;
	//lift loading panel above 20
	_loadingPanel.transform.position+=new Vector3(0,20,0);
	//lif Black Panel above 20
	_fadeOut.transform.position+=new Vector3(0,20,0);
}
void Update(){
	// Once loading has begun, the Y button is ignored.
	if(_firstLevelIsLoading){
		return;
	}
	if( InputManager.Instance.GetButtonDown("Y")){
		Skip();
	}
}
public void LoadFirstLevel(){
	if(_firstLevelIsLoading){
		return;
	}
	_firstLevelIsLoading=true;
	SaveData.SetBool("SeenIntro",true,true);
	StartCoroutine("LoadLevel");
}
public void Skip(){
	StartCoroutine("FadeInBlackPanel");
	LoadFirstLevel();
}
IEnumerator LoadLevel(){
	_loadingPanel.StartTransition("Bring In Forward");
	// Waits 0.25 s, the same time the skip fade takes, before switching scenes.
	yield return new WaitForSeconds(0.25f);
	Application.LoadLevel("World1_1");
}
IEnumerator FadeInBlackPanel(){
	// Moves the fade sprite from its lifted spot to the origin at z -2.
	_fadeToBlackSkip.gameObject.transform.position=new Vector3(0,0,-2f);
	float _t=0;
	Color _currentColor= new Color(0,0,0,0);
	while(_t<1){
		// Alpha rises by four times the frame time, so the fade from clear to black takes about
		// 0.25 s; at 60 fps each frame adds about 0.067.
		_t+=Time.deltaTime*4f;
		_currentColor.a=_t;
		_fadeToBlackSkip.color=_currentColor;
		yield return null;
	}
}
}
