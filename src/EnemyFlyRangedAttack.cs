using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy fly type ranged attack script
/// </summary>
public class EnemyFlyRangedAttack : EnemyAttack
{
	/// <summary>
	/// Ranged attack
	/// </summary>
	public GameObject rangedAttackObject;

	/// <summary>
	/// Origin transform of ranged attack
	/// </summary>
	private Transform _rangedAttackPoint;
	/// <summary>
	/// Reference to BasicFly
	/// </summary>
	private BasicFly _basicFly;
	/// <summary>
	/// Reference to sprite animator
	/// </summary>
	private SpriteAnimator _spriteAnimator;

	/// <summary>
	/// Change position of ranged attack accoring to the enemy direction
	/// </summary>
	private Vector3 _rangedAttackPosition
	{
		get 
		{
			// reverse end position of ranged attack
			return (_basicFly.direction == 1) ? _rangedAttackPoint.position : _rangedAttackPoint.position - new Vector3((_rangedAttackPoint.position.x - transform.position.x) * 2f, 0f, 0f); 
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

		// get references
		_basicFly = GetComponent<BasicFly>();
		_spriteAnimator = GetComponent<SpriteAnimator>();
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	public override bool IsPlayerInRange()
	{
		return (Physics2D.OverlapCircle(transform.position, attackRange, playerMask));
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

		// The enemy hovers in place while winding up; SetSpeed restores startSpeed after
		// postAttackDuration.
		_basicFly.speed = 0;
		_spriteAnimator.Play("PreAttack", false, 0);
	}

	// called on attack
	public override void OnAttack()
	{
		base.OnAttack();

		Instantiate(rangedAttackObject, _rangedAttackPosition, Quaternion.identity);

		// restore speed
		if (!frozen)
			StartCoroutine("SetSpeed");

		_spriteAnimator.Play("Attack", false, 0);
	}

	// called after the attack.
	public override void OnPostAttack()
	{
		base.OnPostAttack();

		_spriteAnimator.Play("Idle", true, 0);
	}

	// called at the end of the attack.
	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();

	}

	/// <summary>
	/// Overriden method
	/// </summary>
	public override void OnFrozen(bool frozen)
	{
		if (frozen)
			_spriteAnimator.Stop();
		else
			_spriteAnimator.Play("Idle", true, 0);
	}

	// restore speed after the attack.
	IEnumerator SetSpeed()
	{
		yield return new WaitForSeconds(postAttackDuration);

		_basicFly.speed = _basicFly.startSpeed;
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	public override void MsgActivate(bool activate)
	{
		if (activate)
		{
			_spriteAnimator.Play("Idle", true, 0);
			// Starts the attack loop by name, so only activation begins attacking, not
			// deactivation.
			StartCoroutine("UpdateAttack");
		}
	}

	#region BasicCircleMove Message Sender
	private void MsgActivateByDistance(bool activate)
	{
		if (activate)
			_spriteAnimator.Play("Idle", true, 0);
		else
			_spriteAnimator.Stop();
	}
	#endregion
}
