/*
 * Spawns projectile copies at the _RangedAttackPoint child while activated, once every fireRate
 * seconds after an initial timeOffset delay. With doMultipleAttack, each shot becomes a burst of
 * fireCount projectiles spaced timeBetweenMultipleFires apart. The burst runs as its own
 * coroutine, so the fireRate timer keeps running during it. Each projectile's RangedAttackObject
 * is told which way to move.
 */
using UnityEngine;
using System.Collections;

public class FreeProjectileInstantiater : MonoBehaviour {
	public GameObject projectile;
	public bool shootToRight;
	public float fireRate;
	public bool doMultipleAttack;

	public int fireCount = 1;
	public float timeBetweenMultipleFires = 0.1f;

	public float timeOffset;

	Transform _rangedAttackPoint;
	SpriteAnimator _spriteAnimator;

	void Awake () {
		_rangedAttackPoint = transform.FindChild ("_RangedAttackPoint");
		_spriteAnimator = GetComponent <SpriteAnimator>();
	}
	IEnumerator StartFire () {
		yield return new WaitForSeconds (timeOffset);

		while (true) {
			if(doMultipleAttack)
				StartCoroutine("MultipleFire");
			else
			    Fire ();
			yield return new WaitForSeconds (fireRate);
		}
	}
	IEnumerator MultipleFire () {	
		for (int i = 0; i < fireCount; i++) {
			Fire ();
			yield return new WaitForSeconds (timeBetweenMultipleFires);
		}
	}
	void Fire () {
		_spriteAnimator.Play ("Default", false, 0);
		GameObject attack = Instantiate (projectile, _rangedAttackPoint.position, Quaternion.identity) as GameObject;
		RangedAttackObject rC = attack.GetComponent <RangedAttackObject>();
		rC.moveRightAtStartUp = shootToRight;
	}
	void MsgActivate (bool activate) {
		if (activate)
			StartCoroutine ("StartFire");
		else {
			StopCoroutine ("StartFire");
			// Bursts run apart from StartFire, so they must be stopped too or a burst already in
			// progress would finish firing.
			StopCoroutine ("MultipleFire");
		}
	}
}
