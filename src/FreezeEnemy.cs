using UnityEngine;

public class FreezeEnemy : MonoBehaviour {

	public float freezeDuration;
	public GameObject freezeObject;

	/// <summary>
	/// This holds a layer index, not a bit mask, so it is compared directly with the layer.
	/// </summary>
	LayerMask _enemyAndObectMask;

	// Layers can't be looked up in a field initializer, so the layer is set here.
	void Awake() {
		_enemyAndObectMask = LayerMask.NameToLayer("EnemiesAndObjects");
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// The freeze message is sent even when there is no freezeObject; the visual is optional.
		if (col.gameObject.layer == _enemyAndObectMask) {
			col.gameObject.SendMessage("MsgFreezeEnemy", freezeDuration, SendMessageOptions.DontRequireReceiver);
			if (freezeObject == null){
				return;
			}
			var freeze = Instantiate(freezeObject, col.transform.position, Quaternion.identity) as GameObject;
			freeze.GetComponent<DestroyFreezeObject>().duration = freezeDuration;
		}	
	}
}
