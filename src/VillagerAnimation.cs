/*
 * Collects every SpriteAnimator under the villager when it wakes, and can flip its _Sprites child
 * to face right. On an activation message it starts each animator's first animation or stops them
 * all, and _activated makes repeated messages for the current state do nothing.
 */
using UnityEngine;

public class VillagerAnimation : MonoBehaviour {

	public string villagerName;
	public bool lookRightAtStart = true;
	private SpriteAnimator[] _spriteAnimator;
	private bool _activated;

	void Awake () {
		_spriteAnimator = GetComponentsInChildren<SpriteAnimator>();
		
		// If he/she look right at start then flip him
		if( lookRightAtStart ){
			transform.Find("_Sprites").localEulerAngles = new Vector3(0,180,0);
		}
	}

	void MsgActivate( bool activate ) {
		if( activate && !_activated ) {
			_activated = true;
			for(byte i=0; i<_spriteAnimator.Length; i++) {
				_spriteAnimator[i].Play( _spriteAnimator[i].animations[0].name );
			}
		} else if(!activate && _activated) {
			_activated = false;
			for(byte i=0; i<_spriteAnimator.Length; i++) {
				_spriteAnimator[i].Stop();
			}
		}
	}

}
