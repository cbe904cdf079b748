using UnityEngine;

/// <summary>
/// Basic move enemy ranged attack -> tracking enemy's forward - direction ray
/// </summary>
public class EnemyBasicMoveRangedAttack : EnemyAttack  
{
	/// <summary>
	/// Ranged attack prefab
	/// </summary>
	public GameObject rangedAttackObject;
	/// <summary>
	/// Direction of the ray
	/// </summary>
	public EnemySeekDirection enemySeekDirection;

	/// <summary>
	/// Origin transform of ranged attack
	/// </summary>
	private Transform _rangedAttackPoint;
	/// <summary>
	/// Player transform
	/// </summary>
	private Transform _player;

	/// <summary>
	/// Does direction needed for ranged attack object
	/// </summary>
	private bool needDirectionData;
	/// <summary>
	/// Seek direction in Vector2
	/// </summary>
	private Vector2 _seekDirection;

	// private properties
	private Vector3 rayPosition
	{
		get { return transform.position; }
	}

	/// <summary>
	/// Calculate and return the direction of the seek vector
	/// </summary>
	public Vector2 seekDirection
	{
		get
		{
			switch (enemySeekDirection)
			{
				case EnemySeekDirection.Up:
					_seekDirection = Vector2.up;
					break;
				case EnemySeekDirection.Down:
					_seekDirection = -Vector2.up;
					break;
				case EnemySeekDirection.Left:
					_seekDirection = -Vector2.right;
					break;
				case EnemySeekDirection.Right:
					_seekDirection = Vector2.right;
					break;
				case EnemySeekDirection.Player:
					// Only the horizontal side of the player counts, so the ray stays flat even
					// when the player is above or below.
					_seekDirection = (_player.position.x > transform.position.x) ? Vector2.right : -Vector2.right;
					break;
				default:
					// An unhandled direction gives a zero vector, and the raycasts in
					// IsPlayerInRange then have no direction.
					_seekDirection = Vector2.zero;
					break;
			}
			return _seekDirection;
		}
	}

	/// <summary>
	/// Overridden Awake method
	/// </summary>
	public override void Awake()
	{
		// Set before base.Awake so the base setup sees this narrower vertical spread.
		maxVerticalRayDistance = 0.5f;

		base.Awake();

		// get ranged attack origin point
		_rangedAttackPoint = transform.FindChild("_RangedAttackPoint");

		// find out if certain attributes of ranged attack should be updated according to the enemy
		needDirectionData = rangedAttackObject.GetComponent<RangedAttackObject>() ? true : false;
	}

	// Use this for initialization
	void Start()
	{
		// Read in Start rather than Awake so the GameManager has set its player first; before then
		// the Player direction would hit a null transform.
		_player = UnitySingleton<GameManager>.Instance.player;
	}

	/// <summary>
	/// Overridden method
	/// </summary>
	public override bool IsPlayerInRange()
	{
		// check if the player is in range
		return (Physics2D.Raycast(rayPosition + Vector3.up * maxVerticalRayDistance * 0.5f, seekDirection, attackRange, playerMask) ||
				Physics2D.Raycast(rayPosition - Vector3.up * maxVerticalRayDistance * 0.5f, seekDirection, attackRange, playerMask));
	}

	// called on enemy ideling/wandering/patrolling etc.
	public override void OnIdle()
	{
		base.OnIdle();

	}

	// called on before the attack
	public override void OnPreAttack()
	{
		base.OnPreAttack();

	}

	// called on attack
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
			rangedAttack.GetComponent<RangedAttackObject>().direction = Mathf.FloorToInt(seekDirection.x);
		}
	}

	// called after the attack.
	public override void OnPostAttack()
	{
		base.OnPostAttack();

	}

	// called at the end of the attack.
	public override void OnEndOfAttack()
	{
		base.OnEndOfAttack();

	}
}
