using UnityEngine;

public class SpellAttackHit : MonoBehaviour {
	public int attackStrength;
	public GameObject fx;

	/// <summary>
	/// A layer index compared with the collider's layer, not a bit mask.
	/// </summary>
	LayerMask _enemyAndObectMask;

	// Layers can't be looked up in a field initializer, so the layer is set here.
	void Awake() {
		_enemyAndObectMask = LayerMask.NameToLayer("EnemiesAndObjects");
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.layer == _enemyAndObectMask) {
			col.gameObject.SendMessage("MsgGetHitByPlayerSpell", attackStrength, SendMessageOptions.DontRequireReceiver);
			UnitySingleton<PoolManager>.Instance.Instantiate("SpellEnemyHit", col.transform.position, Quaternion.identity);
			// The projectile is destroyed on its first enemy, so each spell damages one target.
			Destroy(gameObject);
		}	
	}
}
