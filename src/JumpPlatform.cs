/*
 * When a character controller enters, plays the optional sound and the pad animation, sets the
 * controller's vertical force to JumpMagnitude, and raises the static OnMushroomJumping event.
 */
using UnityEngine;

public class JumpPlatform : MonoBehaviour {

	public static event System.Action OnMushroomJumping;
	
	public float JumpMagnitude = 25;
	SpriteAnimator _spriteAnimator;
	public AudioClip jumpingPadSfx;

	public float sfxVolume = 1.0f;

	
	void Awake () {
		_spriteAnimator = GetComponent <SpriteAnimator>();
	}
	
	public void ControllerEnter2D (CharacterController2D controller) {
		if(jumpingPadSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot (jumpingPadSfx, sfxVolume);

		_spriteAnimator.Play ("Default", false, 0);

		controller.SetVerticalForce (JumpMagnitude);
	
		if(OnMushroomJumping != null)
			OnMushroomJumping ();
	}

}
