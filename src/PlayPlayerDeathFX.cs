/*
 * Plays the inherited sprite effect when GameManager's PlayerIsDead event fires.
 */
using UnityEngine;

public class PlayPlayerDeathFX : PlayPlayerFxAnimation {
	
	private void OnEnable() {
		GameManager.PlayerIsDead += PlayFx;
	}
	
	private void OnDisable() {
		GameManager.PlayerIsDead -= PlayFx;
	}
}
