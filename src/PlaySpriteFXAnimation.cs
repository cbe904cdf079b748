/*
 * Plays the first sprite animation when an activate message arrives, at most once until a
 * deactivate message; it can also restore the position it had at Start, or replay the animation on
 * request.
 */
using UnityEngine;

public class PlaySpriteFxAnimation : MonoBehaviour {
	private SpriteAnimator _spriteAnimator;
	private bool _activated = false;
	private Vector3 _startPosition = Vector3.zero;
	
	private void Awake() {
		_spriteAnimator = GetComponent<SpriteAnimator>();
	}
	
	private void Start() {
		_startPosition = transform.position;
	}
	
	private void MsgActivate(bool activate) {
		// _activated stops repeated activate messages from restarting the animation.
		if(activate && _activated == false) {
			_activated = true;
			_spriteAnimator.Play(_spriteAnimator.animations[0] .name, false, 0);
		}else if(!activate && _activated) {
			_activated = false;
		}
	}
	
	private void MsgResetFxPosition() {
		transform.position = _startPosition;
	}
	
	private void MsgInstantiateFxObject() {
		_spriteAnimator.Play(_spriteAnimator.animations[0] .name, false, 0);
	}
}
