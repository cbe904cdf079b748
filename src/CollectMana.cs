/*
 * Handles pickup of a mana object by the player. It collects only once and only when mana is not
 * full. It plays a sound, tells the GameManager and then deactivates itself.
 */
using UnityEngine;

public class CollectMana : MonoBehaviour
{
	public AudioClip collectSfx,playerSfx;	
	void OnTriggerEnter2D(Collider2D col)
	{	if(col.CompareTag("Player") && !hasCollected)
		{
			// With full mana, the pickup is not marked as collected, so it stays and can trigger
			// again later.
			if(UnitySingleton<GameManager>.Instance.fullMana)
			return;
			hasCollected = true;
			// Random.Range over ints gives 0 to 99. At zero mana, values 70 to 99 give a 30%
			// chance of playerSfx at full volume.
			int randomNum = Random.Range(0,100);			
			if(UnitySingleton<GameManager>.Instance.manaCount > 0)
			{
			UnitySingleton<AudioManager>.Instance.PlayOneShot(collectSfx,sfxVolume);
			}
			else if(UnitySingleton<GameManager>.Instance.manaCount == 0)
			{
				if(randomNum >= 70)
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(playerSfx,1);
				}
				else
				{
					UnitySingleton<AudioManager>.Instance.PlayOneShot(collectSfx,sfxVolume);
				}
			}
			UnitySingleton<GameManager>.Instance.CollectMana();	
			gameObject.SetActive(false);
		}
	}
	[HideInInspector]
	public bool hasCollected=false;
	public float sfxVolume = 1;
}
