using UnityEngine;

/// <summary>
/// Enemy health script
/// It contains some functionality to block attacks if the enemy has a shield
/// </summary>
public class EnemyHealth : HealthBase
{
	/// <summary>
	/// SFX of blocking attack
	/// </summary>
	public AudioClip blockSfx;

	/// <summary>
	/// Volume of block sfx
	/// </summary>
	public float blockSfxVolume = 1f;

	/// <summary>
	/// Does enemy has shield
	/// </summary>
	public bool hasShield;

	/// <summary>
	/// Reference to BasicAttributes
	/// </summary>
	private BasicAttributes _basicAttributes;
	/// <summary>
	/// Is enemy frozen by player's ice magic
	/// </summary>
	private bool _frozen;

	/// <summary>
	/// Static event which is called when an enemy is dead. 'GameObjectForInteractable' catches this event and reveal area if every enemies are killed in that area
	/// </summary>
	public static event System.Action OnEnemyDie;

	public override void Awake()
	{
		base.Awake();

		_basicAttributes = GetComponent<BasicAttributes>();

		// A shielded enemy starts blockable; the attack messages below open and close that window.
		canGetHit = (hasShield) ? false : true;
	}

	public override void Kill()
	{
		base.Kill();

		// Raised after base.Kill, so listeners see the enemy already killed; it is static and
		// fires for every enemy.
		if (OnEnemyDie != null)
			OnEnemyDie();
	}

	/// <summary>
	/// Does player exist in front of the enemy
	/// </summary>
	/// <returns></returns>
	private bool IsPlayerInFrontOf()
	{
		// Enemies without a shield never block, whatever canGetHit is.
		if (!hasShield)
			return false;

		// Defaults to in front; it becomes false only when enemy and player face each other from
		// behind, and equal x always counts as in front.
		bool isInFrontOf = true;

		if (_player.transform.position.x > transform.position.x)
		{
			if (!_player.isFacingRight && _basicAttributes.direction == -1)
				isInFrontOf = false;
		}
		else if(_player.transform.position.x < transform.position.x)
		{
			if (_player.isFacingRight && _basicAttributes.direction == 1)
				isInFrontOf = false;
		}

		return isInFrontOf;
	}

	/// <summary>
	/// Player's attack blocked by enemy
	/// </summary>
	private void AttackBlocked()
	{
		if (blockSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(blockSfx, blockSfxVolume);
	}

	/// <summary>
	/// Overriden method
	/// </summary>
	/// <param name="attackStrength"></param>
	public override void MsgGetHitByPlayer(int attackStrength)
	{
		// if enemy has shield and player is in front of it, block attack and play sfx
		if (!canGetHit && IsPlayerInFrontOf() && !_frozen)
		{
			AttackBlocked();
			// Returning skips base damage entirely, so a blocked hit deals none.
			return;
		}

		// otherwise, just do apply damage
		base.MsgGetHitByPlayer(attackStrength);
	}


	#region EnemyAttack Message Sender
	/// <summary>
	/// 'MsgEnemyOnAttack' message came from EnemyAttack -> OnAttack method
	/// </summary>
	private void MsgEnemyOnAttack()
	{
		// make sure that enemy is vulnerable while attacking
		// that means the player can attack the enemy disregards of enemies' shield
		canGetHit = true;
	}

	/// <summary>
	/// 'MsgEnemyOnPostAttack' message came from EnemyAttack -> OnPostAttack method
	/// </summary>
	private void MsgEnemyOnPostAttack()
	{
		// make sure that enemy is vulnerable right after the attack
		// that means the player can attack the enemy disregards of enemies' shield
		canGetHit = true;
	}

	/// <summary>
	/// 'MsgEnemyOnEndOfAttack' message came from EnemyAttack -> OnEndOfAttack method
	/// </summary>
	private void MsgEnemyOnEndOfAttack()
	{
		// make sure that enemy is NOT vulnerable at the end of the attack
		// that means the enemy has its shield
		canGetHit = false;
	}
	#endregion

	#region FreezeEnemy Message Sender
	/// <summary>
	/// 'MsgFreeze' message came from FreezeEnemy -> OnCollisionEnter2D, OnTriggerEnter2D, Start method
	/// </summary>
	/// <param name="frozen"></param>
	private void MsgFreeze(bool frozen)
	{
		// keep frozen
		_frozen = frozen;
	} 
	#endregion
}
