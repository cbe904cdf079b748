/*
 * Holds two separate components. One is a volume that only carries controller parameters. The
 * other is a gold pickup that adds goldValue once, plays a sound, spawns a pooled effect and hides
 * itself.
 */
using UnityEngine;

public class ControllerVolume2D : MonoBehaviour {
	public ControllerParameters2D Paramters;
}
public class CollectGold : MonoBehaviour
{
    public int goldValue;
    public AudioClip collectSfx = null;
    bool _hasCollected = false;
    public float sfxVolume = 1;

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.CompareTag("Player") && !_hasCollected)
        {
            // Set first, so a repeat trigger before deactivation does nothing.
            _hasCollected = true;
            GameManager.Instance.CollectGold(goldValue);
            AudioManager.Instance.PlayOneShot(collectSfx, sfxVolume);
            PoolManager.Instance.Instantiate("CollectCoinFX", transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
}
