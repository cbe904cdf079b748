/*
 * Loads the intro on first launch, and the main menu once SeenIntro is saved.
 */
using UnityEngine;

public class StartUpManager : MonoBehaviour {

void Start () {
	string _levelName="MainMenu";
	if(!SaveData.GetBool("SeenIntro",false)){
		_levelName="Intro";
	}
	Application.LoadLevel(_levelName);
}
}
