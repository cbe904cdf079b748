/*
 * Runs a melee enemy through the attack cycle inherited from EnemyAttack: two rays from the
 * leading edge test for the player, OnPreAttack halts, OnAttack plays the sound, picks an
 * animation by attackNumber and can lunge, then OnPostAttack and OnEndOfAttack stop and resume
 * walking. A MeleeAttackArea message re-checks range before calling RiseEvent. Velocity goes
 * through BasicMovement and facing comes from BasicAttributes.direction.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy melee attack script
/// </summary>
public class EnemyMeleeAttack : EnemyAttack
{
	public float sfxVolume = 1f;

	// fields
	public bool moveWhileAttack;

	public float movingAttackSpeed;
	public float movingAttackDuration;

	public AudioClip attackSfx;

	// private fields
	private BasicAttributes _basicAttributes;
	private BasicMovement _basicMovement;
	private SpriteAnimator _spriteAnimator;

	// private properties
	private Vector3 rayPosition
	{
		get { return (_basicAttributes.direction == 1) ? transform.position + Vector3.right * _basicAttributes.halfSizeX : transform.position + Vector3.left * _basicAttributes.halfSizeX; }
	}

	// methods
	public override void Awake()
	{
		base.Awake();

		_basicAttributes = GetComponent<BasicAttributes>();
		_basicMovement = GetComponent<BasicMovement>();
		_spriteAnimator = GetComponent<SpriteAnimator>();
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	/// <param name="activate"></param>
	public override void OnActivate(bool activate)
	{
		if (activate)
		{
			_spriteAnimator.Play("Idle", true, 0);
		}
		else
		{
			_spriteAnimator.Stop();
		}

	}

	public override bool IsPlayerInRange()
	{
		return (Physics2D.Raycast(rayPosition + Vector3.up * maxVerticalRayDistance * 0.5f, Vector2.right * _basicAttributes.direction, attackRange, playerMask) ||
				Physics2D.Raycast(rayPosition - Vector3.up * maxVerticalRayDistance * 0.5f, Vector2.right * _basicAttributes.direction, attackRange, playerMask));
	}

	public override void OnIdle()
	{
		base.OnIdle();

		_spriteAnimator.Play("Idle", true, 0);
	}

	public override void OnPreAttack()
	{
		base.OnPreAttack();

		_basicMovement.SetHoriontalVelocity(0);

		_spriteAnimator.Play("PreAttack", false, 0);
	}

	public override void OnAttack()
	{
		base.OnAttack();

		if (attackSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(attackSfx, sfxVolume);

		if (moveWhileAttack)
		{
			_basicMovement.SetHoriontalVelocity(movingAttackSpeed * _basicAttributes.direction);

			// Stopping first keeps a single pending SetSpeed, so a repeated attack restarts the
			// timer instead of an earlier one halting the new lunge early.
			StopCoroutine("SetSpeed");
			StartCoroutine("SetSpeed");
		}

		// play attack animation
		switch (attackNumber)
		{
			// attackNumber selects among three animations; any other value leaves the current
			// animation playing.
			case 1:
				_spriteAnimator.Play("Attack", false, 0);
				break;
			case 2:
				_spriteAnimator.Play("Attack_2", false, 0);
				break;
			case 3:
				_spriteAnimator.Play("Attack_3", false, 0);
				break;
			default:
				break;
		}
	}

	public override void OnPostAttack()
	{
		base.OnPostAttack();

		_spriteAnimator.Play("Idle", true, 0);
		// Only a lunging attack zeroes velocity here, since OnPreAttack has already stopped the
		// enemy otherwise.
		if (moveWhileAttack)
		{
			_basicMovement.SetHoriontalVelocity(0);
		}
	}

	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();

		_basicMovement.SetHoriontalVelocity(_basicMovement.speed * _basicAttributes.direction);
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	/// <param name="frozen"></param>
	public override void OnFrozen(bool frozen)
	{
		if (frozen)
			_spriteAnimator.Stop();
		else
			_spriteAnimator.Play("Idle", true, 0);
	}

	/// <summary>
	/// Restores the speed after a while
	/// </summary>
	/// <returns></returns>
	IEnumerator SetSpeed()
	{
		// During multiple attacks the lunge lasts half of timeBetweenMultipleAttack, so 0.8 gives
		// 0.4 seconds; otherwise it lasts movingAttackDuration.
		float waitTime = ( doMultipleAttack ) ? timeBetweenMultipleAttack * 0.5f : movingAttackDuration;
		yield return new WaitForSeconds(waitTime);

		_basicMovement.SetHoriontalVelocity(0);
	}

	#region MeleeAttackArea Message Sender
	/// <summary>
	/// Range is tested again here so RiseEvent runs only if the rays still find the player when the
	/// area reports it.
	/// </summary>
	private void MsgOnEnemyAttack()
	{
		// do attack if player is in range, game isn't over and the enemy is not dead
		if (IsPlayerInRange() && !UnitySingleton<GameManager>.Instance.isGameOver && !_isEnemyDead)
			RiseEvent();
	}
	#endregion
}
