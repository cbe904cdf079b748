/*
 * Initializes Google Play in-app billing with the public key on Awake.
 */
using UnityEngine;
public class IAPInitManager : MonoBehaviour {

void Awake(){
	string publicKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	Prime31.GoogleIAB.init(publicKey);	
}
}
