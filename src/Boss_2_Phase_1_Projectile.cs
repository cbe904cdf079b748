/*
 * Removes its object 0.15 seconds after it wakes.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_Phase_1_Projectile : MonoBehaviour {
	private float _livingDuration = 0.15f;

	void Awake(){
		StartCoroutine ("DestroyObject");
	}

	IEnumerator DestroyObject(){
		yield return new WaitForSeconds (_livingDuration);
		Destroy (gameObject);
	}
}
