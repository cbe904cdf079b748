/*
 * Plays the inherited sprite effect when Boss_3 starts a charge attack.
 */
using UnityEngine;

public class PlayBoss3FadeOutAnimation : PlayPlayerFxAnimation {
	private void OnEnable() {
		Boss_3.OnStartChargeAttack += PlayFx;
	}

	private void OnDisable() {
		Boss_3.OnStartChargeAttack -= PlayFx;
	}
}
