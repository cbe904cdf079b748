/*
 * Destroys its own game object half a second after it is created.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	void Awake() {
		Destroy(gameObject, 0.5f);
	}
}
