/*
 * Raises the static OnPlayerEntersDeathTrigger event when a Player-tagged collider enters or stays
 * in this trigger, unless the trigger is frozen, the game is over, or the trigger was hit in the
 * last _disableDuration seconds. With destroyOnTrigger set, entry also sends MsgDestroyOnTrigger
 * and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BasicHitTrigger : MonoBehaviour {
	public static event System.Action OnPlayerEntersDeathTrigger; 
	
	public bool destroyOnTrigger;
	
	bool _frozen = false;
	bool _active = true;
	float _disableDuration = 0.7f;
	
	void OnTriggerEnter2D (Collider2D col) {

		if (col.CompareTag ("Player") && !_frozen && _active) { 
						
			if (!UnitySingleton<GameManager>.Instance.isGameOver && OnPlayerEntersDeathTrigger != null)
				OnPlayerEntersDeathTrigger ();

			if (destroyOnTrigger) {
				SendMessage ("MsgDestroyOnTrigger", SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		}
	}
	void OnTriggerStay2D (Collider2D col) {
		if(col.CompareTag ("Player") && !_frozen && _active && !UnitySingleton<GameManager>.Instance.isGameOver && OnPlayerEntersDeathTrigger != null)
			OnPlayerEntersDeathTrigger ();
	}
	void GetHit () {
		_active = false;
		// Stopping before starting restarts the timer, so hits 0.3 s apart keep the trigger off
		// until 0.7 s after the last one.
		StopCoroutine ("Activator");
		StartCoroutine ("Activator");
	}
	IEnumerator Activator () {
		yield return new WaitForSeconds (_disableDuration);
		_active = true;
	}
	void MsgFreeze (bool frozen) {
		_frozen = frozen;
	}
	void MsgGetHitByPlayer (int attackStrength) {
		GetHit ();
	}
	void MsgGetHitByPlayerSpell (int attackStrength) {
		GetHit ();
	}
}
