/*
 * Ends the final scene. It spawns a black fade sprite under GuiRoot, and LoadMainMenu fades that
 * sprite in while a second coroutine loads the main menu.
 */
using UnityEngine;
using System.Collections;

public class TheEndManager : UnitySingleton<TheEndManager>
{
public	GameObject fadeToBlackObject;
Transform _guiRoot;
SpriteRenderer _fadeToBlack;
void Awake(){
	ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
	_guiRoot=GameObject.FindGameObjectWithTag("GuiRoot").transform;
	var _fadeOut=Instantiate(fadeToBlackObject,ScreenPlacement.center,Quaternion.identity) as GameObject;
	_fadeToBlack=_fadeOut.GetComponent<SpriteRenderer>();
	_fadeOut.transform.parent=_guiRoot;
	_fadeOut.transform.position+=new Vector3(0,20,0);
}

public void LoadMainMenu(){
	StartCoroutine("FadeInBlackObject");
	StartCoroutine("LoadMainMenuScene");
}
IEnumerator FadeInBlackObject(){
	Color _currentColor= new Color(0,0,0,0);
	float _t=0;
	_fadeToBlack.gameObject.transform.position=new Vector3(0,0,-3f);
	while(_t<1){
		// Alpha follows elapsed time, so the fade takes about one second and finishes before the
		// scene loads at 1.2 s.
		_t+=Time.deltaTime;
		_currentColor.a=Mathf.Lerp(0,1,_t);
		_fadeToBlack.color=_currentColor;
		yield return null;
	}
}
IEnumerator LoadMainMenuScene(){
	yield return new WaitForSeconds(1.2f);
	Application.LoadLevel("MainMenu");
}
}
