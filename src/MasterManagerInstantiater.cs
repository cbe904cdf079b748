/*
 * Spawns the per-level manager prefabs in a fixed order during Awake, skips the ad manager when
 * Android TV mode is saved, and picks a score manager prefab from Resources by level prefix. In
 * Start it adds the music object only if no PlayMainTheme exists, then destroys itself. The
 * spawned managers are separate objects, so they remain.
 */
using UnityEngine;

public class MasterManagerInstantiater : MonoBehaviour {
public GameObject dropItemManager;
public GameObject hiddenPlacesManager;
public GameObject audioManager;
public GameObject playMusic;

public GameObject cameraBoundsManager;
public GameObject guiManager;
public GameObject controlButtonManager;

public GameObject checkForController;
public GameObject voiceOverManager;
public GameObject poolManager;
public GameObject achievementManager;

public GameObject GA_EventManager;

public GameObject adManager;
public GameObject IAPManager;

void Awake(){

	Instantiate(dropItemManager);
	Instantiate(hiddenPlacesManager);
	Instantiate(audioManager);

	Instantiate(cameraBoundsManager);
	Instantiate(guiManager);

	Instantiate(controlButtonManager);
	Instantiate(checkForController);

	Instantiate(voiceOverManager);
	Instantiate(poolManager);
	Instantiate(achievementManager);

	Instantiate(GA_EventManager);
	Instantiate(IAPManager);
	if (!SaveData.GetBool ("AndroidTvModeOn", false)) {
		Instantiate (adManager);
	}
	GameObject _scoreManager=null;
	// World1 to World3 use the in-game score manager and TimeLevel uses the challenge one; any
	// other prefix gets no score manager.
	if(GameManager.Instance.levelPrefixName=="World1" || GameManager.Instance.levelPrefixName=="World2" || GameManager.Instance.levelPrefixName=="World3"){
		_scoreManager=( Resources.Load("Gui/InGameScoreManager") as GameObject);
	}else if(GameManager.Instance.levelPrefixName=="TimeLevel"){
		_scoreManager=( Resources.Load("Gui/ChallengeGameScoreManager") as GameObject);
	}
	if(_scoreManager!=null){
		Instantiate(_scoreManager);
	}
}
void Start(){
	PlayMainTheme _mainTheme=FindObjectOfType<PlayMainTheme>();
	if(_mainTheme==null){
		GameObject _playMusic=Instantiate(playMusic) as GameObject;
		_playMusic.name="_PlayMainTheme";
	}
	Destroy(gameObject);
}
}
