/*
 * Declares a component whose only callback, Awake, has an empty body.
 */
using UnityEngine;

public class PlayerSpellAttack : MonoBehaviour {
	void Awake () {
	}

}
