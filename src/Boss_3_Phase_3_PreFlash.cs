/*
 * Answers MsgOnFlashSprite, sent by the boss, by starting FlashAlpha over every child
 * SpriteRenderer. After 0.75 s it fades only the first renderer's alpha from 1 to 0 over 0.25 s.
 */
using UnityEngine;
using System.Collections;

public class Boss_3_Phase_3_PreFlash : MonoBehaviour {
	
	private SpriteRenderer[] _spriteRenderer;
	void Awake(){
		_spriteRenderer = GetComponentsInChildren<SpriteRenderer> ();
	}

	void MsgOnFlashSprite(){
        StartCoroutine(FlashSprites.FlashAlpha(_spriteRenderer, 3, 0.1f, 0.0f));
        StartCoroutine ("DisableSprite");
	}

	IEnumerator DisableSprite(){
		yield return new WaitForSeconds (0.75f);
		float _t = 1.0f;
		float _duration = 0.25f;
		Color _currentColor = _spriteRenderer [0].color;
		while (_t > 0f) {
			// Dividing by the duration brings _t from 1 to 0 in 0.25 s whatever the frame rate.
			_t -= Time.deltaTime / _duration;
			_currentColor.a = _t;
			_spriteRenderer [0].color = _currentColor;
			yield return null;
		}
	}

}
