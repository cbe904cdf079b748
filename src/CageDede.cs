/*
 * Tells BossManager of the rescue and destroys itself when health reaches zero.
 */
using UnityEngine;

public class CageDede : MonoBehaviour {

	void MsgOnHealthIsZero(){
		UnitySingleton<BossManager>.Instance.DedeSaved ();
		Destroy (gameObject);
	}
}
