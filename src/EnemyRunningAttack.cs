using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy running attack -> increase speed for certain amount of time
/// </summary>
public class EnemyRunningAttack : EnemyAttack  
{
	/// <summary>
	/// Volume of attack sfx
	/// </summary>
	public float attackSfxVolume = 1f;

	/// <summary>
	/// Does enemy flip on post attack
	/// </summary>
	public bool flipOnPostAttack;

	/// <summary>
	/// Does enemy halt after the attack
	/// </summary>
	public bool haltAndRestAfterAttack;

	/// <summary>
	/// Target speed on attack
	/// </summary>
	public float targetSpeedOnAttack = 6;

	/// <summary>
	/// Speed on post attack
	/// </summary>
	public float speedOnPostAttack;

	/// <summary>
	/// Attack sound
	/// </summary>
	public AudioClip attackSfx;

	/// <summary>
	/// Reference to BasicAttributes
	/// </summary>
	private BasicAttributes _basicAttributes;
	/// <summary>
	/// Reference to BasicMovement
	/// </summary>
	private BasicMovement _basicMovement;
	/// <summary>
	/// Reference to SpriteAnimator
	/// </summary>
	private SpriteAnimator _spriteAnimator;

	/// <summary>
	/// Player transform
	/// </summary>
	private Transform _player;

	/// <summary>
	/// Attack ray position
	/// </summary>
	private Vector3 rayPosition
	{
		get { return ( _basicAttributes.direction == 1 )? transform.position + Vector3.right * _basicAttributes.halfSizeX : transform.position + Vector3.left * _basicAttributes.halfSizeX; }
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		_basicAttributes = GetComponent<BasicAttributes>();
		_basicMovement = GetComponent<BasicMovement>();
		_spriteAnimator = GetComponent<SpriteAnimator>();
	}

	void Start()
	{
		_player = UnitySingleton<GameManager>.Instance.player;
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

	/// <summary>
	/// Overriden method
	/// </summary>
	public override bool IsPlayerInRange()
	{
		return (Physics2D.Raycast(rayPosition + Vector3.up * maxVerticalRayDistance * 0.5f, Vector2.right * _basicAttributes.direction, attackRange, playerMask) ||
				Physics2D.Raycast(rayPosition - Vector3.up * maxVerticalRayDistance * 0.5f, Vector2.right * _basicAttributes.direction, attackRange, playerMask));
	}


	// called on enemy ideling/wandering/patrolling etc.
	public override void OnIdle()
	{
		base.OnIdle();

		_spriteAnimator.Play("Idle", true, 0);
	}

	// called on before the attack
	public override void OnPreAttack()
	{
		base.OnPreAttack();

		_basicMovement.SetHoriontalVelocity(0);

		_spriteAnimator.Play("PreAttack", false, 0);
	}

	// called on attack
	public override void OnAttack()
	{
		base.OnAttack();

		// The charge is skipped if the game ended or the enemy died during wind-up; the base
		// attack step still runs.
		if (!UnitySingleton<GameManager>.Instance.isGameOver && !_isEnemyDead)
		{
			_spriteAnimator.Play("Attack", true, 0);
			// Started by reference rather than name, so it cannot be stopped by StopCoroutine with
			// a string.
			StartCoroutine(IncreaseSpeed());

			if (attackSfx != null)
				UnitySingleton<AudioManager>.Instance.PlayOneShot(attackSfx, attackSfxVolume);
		}
	}

	// called after the attack.
	public override void OnPostAttack()
	{
		base.OnPostAttack();

		_spriteAnimator.Play("Rest", true, 0);
		// speedOnPostAttack is applied without the facing sign, so a positive value always moves
		// right.
		_basicMovement.SetHoriontalVelocity(speedOnPostAttack);
	}

	// called at the end of the attack.
	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();

		_basicMovement.SetHoriontalVelocity(_basicMovement.speed * _basicAttributes.direction);
		// Stop before Play so Idle restarts from its first frame.
		_spriteAnimator.Stop();
		_spriteAnimator.Play("Idle", true, 0);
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

	IEnumerator IncreaseSpeed()
	{
		// The charge speed is signed by the facing held when the coroutine starts.
		_basicMovement.SetHoriontalVelocity(targetSpeedOnAttack * _basicAttributes.direction);
		
		// The charge lasts attackRate seconds; the horizontal speed is not reset here, only by
		// later attack phases.
		yield return new WaitForSeconds(attackRate);

		// if the enemy should be flip on post attack
		if (flipOnPostAttack)
		{
			// Facing is read from BasicMovement here while the charge uses BasicAttributes; both
			// must agree for the flip test.
			if (_player.transform.position.x > transform.position.x && _basicMovement.direction == -1 || _player.transform.position.x < transform.position.x && _basicMovement.direction == 1)
				_basicMovement.Flip();
		}
	}
}
