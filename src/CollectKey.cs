/*
 * Makes a key a one-time pickup. The first collider tagged Player to enter its trigger raises a
 * static event for any listeners, plays a sound, spawns a pooled effect and hides the key.
 */
using UnityEngine;
using System;

public class CollectKey : MonoBehaviour {

	public AudioClip collectSfx = null;
	
	bool _hasGotten = false;
	
	public float sfxVolume = 1;
    public static event Action OnPlayerHasTakeTheKey;
    void OnTriggerEnter2D(Collider2D col) {
		
		if (_hasGotten) {
			return;
		}
		
		if (col.CompareTag("Player")) {
			
			// The flag is set before anything else runs, so any later trigger returns early.
			_hasGotten = true;

            if (OnPlayerHasTakeTheKey != null)
            {
                OnPlayerHasTakeTheKey();
            }
            AudioManager.Instance.PlayOneShot(collectSfx, sfxVolume);
            PoolManager.Instance.Instantiate("CollectKey", transform.position, Quaternion.identity);
            DisableKey();
        }
	}

    void DisableKey()
    {
        gameObject.SetActive(false);
    }
}
