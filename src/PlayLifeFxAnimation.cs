/*
 * Plays the inherited sprite effect whenever GameManager raises the life count.
 */
using UnityEngine;

public class PlayLifeFxAnimation : PlayPlayerFxAnimation {
	private void OnEnable() {
		GameManager.OnIncreaseLifeCount += PlayFx;
	}
	
	private void OnDisable() {
		GameManager.OnIncreaseLifeCount -= PlayFx;
	}
}
