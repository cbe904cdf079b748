using UnityEngine;

/// <summary>
/// Enemy ranged attack
/// </summary>
public class EnemyRangedAttack : EnemyAttack
{
	/// <summary>
	/// Ranged attack prefab
	/// </summary>
	public GameObject rangedAttackObject;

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
	/// Origin transform of ranged attack
	/// </summary>
	private Transform _rangedAttackPoint;
	/// <summary>
	/// Does ranged attack object need direction data
	/// </summary>
	private bool needDirectionData;

	/// <summary>
	/// Ray position
	/// </summary>
	private Vector3 rayPosition
	{
		get { return (_basicAttributes.direction == 1) ? transform.position + Vector3.right * _basicAttributes.halfSizeX : transform.position + Vector3.left * _basicAttributes.halfSizeX; }
	}

	/// <summary>
	/// Change position of ranged attack accoring to the enemy direction
	/// </summary>
	private Vector3 _rangedAttackPosition
	{
		get 
		{ 
			// reverse end position of ranged attack
			return (_basicAttributes.direction == 1) ? _rangedAttackPoint.position : _rangedAttackPoint.position - new Vector3((_rangedAttackPoint.position.x - transform.position.x) * 2f, 0f, 0f); 
		}
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		// get ranged attack origin point
		_rangedAttackPoint = transform.FindChild("_RangedAttackPoint");

		// find out if certain attributes of ranged attack should be updated according to the enemy
		needDirectionData = rangedAttackObject.GetComponent<RangedAttackObject>() ? true : false;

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
			// With attackOnActivate the wind-up loops at once on activation, with no idle first.
			string animationName = (attackOnActivate) ? "PreAttack" : "Idle";
			
			_spriteAnimator.Play(animationName, true, 0);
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
		
		// BasicMovement is optional here; stationary shooters may lack it.
		if (_basicMovement != null)
		{
			_basicMovement.SetHoriontalVelocity(0);
		}

		_spriteAnimator.Play("PreAttack", false, 0);
	}

	// called on attack
	public override void OnAttack()
	{
		base.OnAttack();

		if (!needDirectionData)
		{
			Instantiate(rangedAttackObject, _rangedAttackPosition, Quaternion.identity);
		}
		else
		{
			// instantiate the attack
			GameObject rangedAttack = Instantiate(rangedAttackObject, _rangedAttackPosition, Quaternion.identity) as GameObject;
			// set the attack's direction according to the enemy
			rangedAttack.GetComponent<RangedAttackObject>().direction = _basicAttributes.direction;
		}

		_spriteAnimator.Play("Attack", false, 0);
	}

	// called after the attack.
	public override void OnPostAttack()
	{
		base.OnPostAttack();

		// Skips the idle animation when the enemy was deactivated mid-attack, so a stopped
		// animator is not restarted.
		if (isActive)
		{
			_spriteAnimator.Play("Idle", true, 0);
		}

		if (_basicMovement != null)
		{
			// Walking resumes at the end of post-attack here, not at end of attack.
			_basicMovement.SetHoriontalVelocity(_basicMovement.speed * _basicAttributes.direction);
		}
	}

	// called at the end of the attack.
	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();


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
}
