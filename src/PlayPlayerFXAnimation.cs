/*
 * Base for event-driven effects: the sprite stays hidden until PlayFx shows it and plays the first
 * animation, and MsgDisableFx hides it again.
 */
using UnityEngine;

public class PlayPlayerFxAnimation : MonoBehaviour {
	private SpriteAnimator _spriteAnimator;
	private SpriteRenderer _spriteRenderer;
	
	private void Awake() {
		_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		_spriteAnimator = GetComponent<SpriteAnimator>();
		
		_spriteRenderer.enabled = false;
	}
	
	private void MsgDisableFx() {
		_spriteRenderer.enabled = false;
	}
	
	public void PlayFx() {
		_spriteRenderer.enabled = true;
		_spriteAnimator.Play(_spriteAnimator.animations[0] .name, false, 0);
	}
}
