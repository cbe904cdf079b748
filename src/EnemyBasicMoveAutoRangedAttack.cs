using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy auto ranged attack -> when the enemy move to the end of its curve
/// </summary>
public class EnemyBasicMoveAutoRangedAttack : EnemyAttack
{
	// fields
	public GameObject rangedAttackObject;

	public bool attackOnEndOfForward;
	public bool attackOnEndOfBackward;

	// private fields
	private Transform _rangedAttackPoint;

	private bool _hasMessageSended;

	private bool needDirectionData;
	private int _direction;


	// private properties
	private Vector3 rayPosition
	{
		get { return transform.position; }
	}

	// methods
	public override void Awake()
	{
		// Set before base.Awake so the base setup sees the smaller vertical spread rather than its
		// own default.
		maxVerticalRayDistance = 0.5f;
		base.Awake();

		// get ranged attack origin point
		_rangedAttackPoint = transform.FindChild("_RangedAttackPoint");

		// find out if certain attributes of ranged attack should be updated according to the enemy
		needDirectionData = rangedAttackObject.GetComponent<RangedAttackObject>() ? true : false;
		
	}

	/// <summary>
	/// In range only during the single frame after a curve-end message; SetMessageToFalse clears
	/// the flag on the next frame.
	/// </summary>
	public override bool IsPlayerInRange()
	{
		// if we send any message for return the attack, it means that the player at the same vertical line
		return _hasMessageSended ? true : false;
	}

	public override void OnIdle()
	{
		base.OnIdle();
	}

	public override void OnPreAttack()
	{
		base.OnPreAttack();
	}

	public override void OnAttack()
	{
		base.OnAttack();

		if (!needDirectionData)
		{
			Instantiate(rangedAttackObject, _rangedAttackPoint.position, Quaternion.identity);
		}
		else
		{
			// instantiate the attack
			GameObject rangedAttack = Instantiate(rangedAttackObject, _rangedAttackPoint.position, Quaternion.identity) as GameObject;
			// set the attack's direction according to the enemy
			rangedAttack.GetComponent<RangedAttackObject>().direction = _direction;
		}
	}

	public override void OnPostAttack()
	{
		base.OnPostAttack();
	}

	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();
	}

	// used to send move message without overlapping message and sending false immediately
	IEnumerator SetMessageToFalse()
	{
		// Waits one frame so the true value is seen by the next range check before it is cleared.
		yield return null;

		_hasMessageSended = false;
	}

	#region PathDrawer Message Sender
	private void MsgOnEndOfBackwardCurve()
	{
		if (attackOnEndOfBackward)
		{
			_hasMessageSended = true;
			_direction = -1;
			// Started by name, so the method name must stay SetMessageToFalse.
			StartCoroutine("SetMessageToFalse");
		}

	}


	private void MsgOnEndOfForwardCurve()
	{
		if (attackOnEndOfForward)
		{
			_hasMessageSended = true;
			_direction = 1;
			StartCoroutine("SetMessageToFalse");
		}
	}

	#endregion
}
