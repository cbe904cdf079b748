/*
 * Handles the MsgOnHealthIsZero message, which HealthBase.Kill sends when destroyOnZeroHealth is
 * off. It raises its static event, plays two one-shot sounds and then destroys the object.
 */
using System;
using UnityEngine;

public class TimeLevelEnemyHealth : MonoBehaviour {
	
	public AudioClip sfxClip;
	public AudioClip punchSfx;
	public float sfxVolume = 1.0f;
	
	public static event Action OnDestroyTimeLevelEnemy;
	
	private void MsgOnHealthIsZero()
	{
		if (OnDestroyTimeLevelEnemy != null){
			OnDestroyTimeLevelEnemy();
		}
		
		AudioManager.Instance.PlayOneShot(sfxClip, sfxVolume);
		AudioManager.Instance.PlayOneShot(punchSfx, 1.0f);
		Destroy (gameObject);
	}
}
