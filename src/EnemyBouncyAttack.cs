/*
 * Drives a jumping enemy through the attack cycle inherited from EnemyAttack: two rays from its
 * leading edge detect the player, OnPreAttack hops, OnAttack jumps with fixed forces or on an arc
 * aimed at the player, and OnPostAttack and OnEndOfAttack halt and then resume walking. Velocities
 * go through BasicMovement, facing comes from BasicAttributes.direction, and the player transform
 * set in Start is needed by the aimed jump and the post-attack turn.
 */
using UnityEngine;

/// <summary>
/// Slime like enemies' attack
/// </summary>
public class EnemyBouncyAttack : EnemyAttack
{
	// fields
	public float timeToTarget = 1f;
	public float sfxVolume = 1f;

	public bool lookPlayerOnPostAttack;
	public bool targetLock;
	public float preAttackXForce;
	public float preAttackYForce;
	public float attackXForce;
	public float attackYForce;

	public AudioClip attackSfx;

	// private fields
	private BasicAttributes _basicAttributes;
	private BasicMovement _basicMovement;
	private SpriteAnimator _spriteAnimator;

	private Transform _player;

	// private properties
	private Vector3 rayPosition
	{
		// Rays start at the faced edge: at x = 3 with halfSizeX 0.5, direction 1 gives x = 3.5 and
		// any other value gives 2.5.
		get { return ( _basicAttributes.direction == 1 )? transform.position + Vector3.right * _basicAttributes.halfSizeX : transform.position + Vector3.left * _basicAttributes.halfSizeX; }
	}

	// methods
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
		// The two rays sit half of maxVerticalRayDistance above and below the origin, and a hit by
		// either one within attackRange counts.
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

		_spriteAnimator.Play("PreAttack", true, 0);
		_basicMovement.SetVerticalVelocity(preAttackYForce);
		_basicMovement.SetHoriontalVelocity(preAttackXForce * _basicAttributes.direction);
	}

	public override void OnAttack()
	{
		base.OnAttack();

		if (attackSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(attackSfx, sfxVolume);

		if (!targetLock)
		{
			_basicMovement.SetHoriontalVelocity(attackXForce * _basicAttributes.direction);
			_basicMovement.SetVerticalVelocity(attackYForce);
		}
		else
		{
			_basicMovement.SetHoriontalVelocity(CalculateInitialVelocity().x);
			_basicMovement.SetVerticalVelocityRaw(CalculateInitialVelocity().y);
		}

		_spriteAnimator.Play("Attack", true, 0);
	}

	public override void OnPostAttack()
	{
		base.OnPostAttack();

		if (lookPlayerOnPostAttack)
		{
			// Turns only when the player is on the side opposite the one faced; an equal x never
			// turns.
			if (_player.position.x > transform.position.x && _basicAttributes.direction == -1  || _player.position.x < transform.position.x && _basicAttributes.direction == 1)
				_basicMovement.Flip();
		}

		_basicMovement.SetHoriontalVelocity(0f);
		_spriteAnimator.Play("Idle", true, 0);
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

	Vector3 CalculateInitialVelocity()
	{
		Vector3 displacement = _player.position - transform.position;
		Vector3 displacementXZ = displacement;
		displacementXZ.y = 0f;
		float displacementY = displacement.y;
		float displacementXZMag = displacementXZ.magnitude;

		float time = timeToTarget;
		// Vy = dy / t + gravity · t / 2, so timeToTarget must be above zero: a rise of 2 with
		// gravity 10 and time 1 gives 7.
		float Vy = (displacementY / time) + (0.5f * _basicMovement.gravity * time);
		float Vxz = displacementXZMag / time;

		// Horizontal speed is the x–z distance over time along that direction: a player 3 units
		// left at the same z with time 1 gives x = -3.
		Vector3 result = displacementXZ.normalized;
		result *= Vxz;
		result.y = Vy;

		return result;
	}
}
