/*
 * Applies hits to the player from death triggers, enemy attacks and bomb effects, with a period of
 * invincibility after each hit. GetHit starts CountDown, which clears canGetHit for
 * invincibilityDuration. It then plays a sound and an effect and reports the hit to GameManager.
 * If that hit ends the game, the red flash is skipped. A saved upgrade raises the invincibility
 * from 1 to 1.75 s and the flash count from 5 to 7.
 */
using System.Collections;
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	public AudioClip getHitSfx;

	private SpriteRenderer[] _spriteRenderers;
	private bool canGetHit = true;
	private float _defaultInvincibilityDuration = 1;
	private float _upgradedInvincibilityDuration = 1.75f;
	private bool invincibilityDurationUpdated;

	public float invincibilityDuration {
		get {
			return invincibilityDurationUpdated ? _upgradedInvincibilityDuration : _defaultInvincibilityDuration;
		}
	}

	public int spriteFlashCount {
		get {
			return invincibilityDurationUpdated ? 7 : 5;
		}
	}
	
	#region MonoBehaviour callbacks
	void Awake() {
		_spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		invincibilityDurationUpdated = SaveData.GetBool("InvincibilityDurationIncreased", false);
	}

	void OnEnable() {
		BasicHitTrigger.OnPlayerEntersDeathTrigger += GetHit;
		EnemyAttack.OnHitToPlayer += GetHit;
		RangedObjectBombEffect.OnBombEffectThePlayer += GetHit;
		GameManager.OnEndOfLevel += EndOfLevel;
	}

	void OnDisable() {
		BasicHitTrigger.OnPlayerEntersDeathTrigger -= GetHit;
		EnemyAttack.OnHitToPlayer -= GetHit;
		RangedObjectBombEffect.OnBombEffectThePlayer -= GetHit;
		GameManager.OnEndOfLevel -= EndOfLevel;
	}
	#endregion
	 
	#region Methods

	IEnumerator CountDown() {
		canGetHit = false;
		// StartCoroutine runs this code up to the first yield straight away. So the check sees the
		// game state before GameManager.PlayerGetHit records this hit.
		if (!UnitySingleton<GameManager>.Instance.isGameOver) {
			yield return new WaitForSeconds(invincibilityDuration);
		}
		canGetHit = true;
	}

	void GetHit() {
		if (!canGetHit) {
			return;
		}

		StartCoroutine("CountDown");
		UnitySingleton<AudioManager>.Instance.PlayOneShot(getHitSfx, 1);
		UnitySingleton<PoolManager>.Instance.Instantiate("PlayetGetHit", transform.position, Quaternion.identity);
		UnitySingleton<GameManager>.Instance.PlayerGetHit();

		if (UnitySingleton<GameManager>.Instance.isGameOver) { // player dies
			return;
		}
		// With a 0.1 s step, the flash count sets how long the red flashing lasts.
		StartCoroutine(FlashSprites.FlashColor(_spriteRenderers, spriteFlashCount, 0.1f, Color.red, true));
	}

	/// <summary>
	/// No hits are taken after the level ends: a running invincibility countdown is stopped so it
	/// doesn't set canGetHit back to true.
	/// </summary>
	void EndOfLevel() {
		StopCoroutine("CountDown");
		canGetHit = false;
	}

	#endregion
}
