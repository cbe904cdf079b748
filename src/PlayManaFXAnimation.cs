/*
 * Plays the inherited sprite effect each time GameManager reports mana gained.
 */
using UnityEngine;

public class PlayManaFxAnimation : PlayPlayerFxAnimation {
	private void OnEnable() {
		GameManager.OnGetMana += PlayFx;
	}
	
	private void OnDisable() {
		GameManager.OnGetMana -= PlayFx;
	}
}
