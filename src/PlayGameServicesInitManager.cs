/*
 * Signs in to Google Play Games at startup unless the saved UserSignedOut flag is set.
 */
using UnityEngine;
using Prime31;
public class PlayGameServicesInitManager : MonoBehaviour {

void Awake(){
	if(!SaveData.GetBool("UserSignedOut",false)){
		PlayGameServices.authenticate();
	}
}
}
