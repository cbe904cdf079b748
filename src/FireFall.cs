/*
 * Drives a fire hazard that cycles while activated. MsgActivate starts a loop that waits
 * timeOffset, then repeatedly enables the child trigger for activeDuration and disables it for
 * passiveDuration, playing the Start and End animations and a sound on each start. MsgStartToLoop
 * switches to the looping animation at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class FireFall : MonoBehaviour {
	public float timeOffset;
	public float activeDuration;
	public float passiveDuration;

	public bool showGizmo;

	public AudioClip sfxClip;

	[Range (0.0f, 1.0f)]
	public float sfxVolume;

	BoxCollider2D _trigger;
	SpriteAnimator _spriteAnimator;

	bool _isActive = false;
	void Awake () {
		_trigger = GetComponentInChildren <BoxCollider2D> ();
		_spriteAnimator = GetComponent <SpriteAnimator>();
		// The trigger starts off, so it is inert until the first cycle begins.
		_trigger.enabled = false;

	}
	void OnDrawGizmos () {
	}
	IEnumerator ActivateFireFall () {
		yield return new WaitForSeconds (timeOffset);

		while (_isActive) {
			StartFire (true);
			yield return new WaitForSeconds (activeDuration);
			StartFire (false);
			yield return new WaitForSeconds (passiveDuration);
			yield return null;
		}
	}
	void StartFire (bool state) {
		_trigger.enabled = state;

		if (state) {
			UnitySingleton<AudioManager>.Instance.PlayOneShot (sfxClip, sfxVolume);
			_spriteAnimator.Play ("Start", false, 0);
		} else {
			_spriteAnimator.Play ("End", false, 0);
		}
	}
	IEnumerator StartLoopAnimation ( ) {
		yield return new WaitForEndOfFrame ();
		_spriteAnimator.Play ("Loop", true, 0);
	}
	void MsgActivate (bool activate) {
		_isActive = activate;
		
		if (activate) {
			StartCoroutine ("ActivateFireFall");
		} else {
			StopCoroutine ("ActivateFireFall");
			// Stopping the loop leaves the trigger as it was, so it is switched off here in case
			// the loop was stopped mid-active.
			StartFire (false);
		}
	}
	void MsgStartToLoop () {
		StopCoroutine ("StartLoopAnimation");
		StartCoroutine ("StartLoopAnimation");
	}
}
