/*
 * Raises the static OnActivateSpellAttack event the first time a Player-tagged collider enters,
 * and never again.
 */
using UnityEngine;

public class SpellAttackActivator : MonoBehaviour {

	bool _isActive = false;

	public static event System.Action OnActivateSpellAttack;
	void OnTriggerEnter2D (Collider2D col) {
		
		if (!_isActive && col.CompareTag ("Player")) {
			_isActive = true;
			
			if (OnActivateSpellAttack != null)
				OnActivateSpellAttack ();
		}
	}
}
