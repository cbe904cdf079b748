/*
 * Gives the player a life once on trigger contact. While health is full the pickup stays active,
 * so it can still be taken later.
 */
using UnityEngine;

public class CollectLife : MonoBehaviour {

	public AudioClip collectSfx = null;
	public AudioClip playerSfx = null;	
	
	bool _hasCollected = false;
	
	public float sfxVolume = 1;
	
	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.CompareTag("Player") && !_hasCollected) {
			
			if (GameManager.Instance.fullHealth) {
				return;
			}

            

            // Picks the sound before CollectLife runs. For example, lifeCount 3 plays collectSfx,
            // while lifeCount 1 plays playerSfx.
            if (GameManager.Instance.lifeCount > 1)
            {
                AudioManager.Instance.PlayOneShot(collectSfx, sfxVolume);
            }
            else {
                AudioManager.Instance.PlayOneShot(playerSfx, sfxVolume);
            }

            _hasCollected = true;
			
			GameManager.Instance.CollectLife();
			
			gameObject.SetActive(false);
		}
	}
}
