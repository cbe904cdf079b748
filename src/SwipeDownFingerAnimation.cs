/*
 * Shows a swipe-down hint while any collider is inside the trigger. Both sprites start
 * transparent; entering fades them in and plays the finger animation, and leaving fades them out
 * and stops it.
 */
using UnityEngine;
using System.Collections;

public class SwipeDownFingerAnimation : MonoBehaviour {
	public SpriteRenderer arrowSign;
	public SpriteRenderer fingerSign;

	Animation _animation;
	void Awake () {
		_animation = fingerSign.gameObject.GetComponent <Animation>();
		
		var arrowSignColor = arrowSign.color;
		var fingerSignColor = fingerSign.color;
		
		arrowSignColor.a = 0;
		fingerSignColor.a = 0;
		
		arrowSign.color = arrowSignColor;
		fingerSign.color = fingerSignColor;
	}
	/// <summary>
	/// Stopping all coroutines first keeps an earlier fade from fighting the new one over the same
	/// colours.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		StopAllCoroutines ();
		StartCoroutine(FadeSprite(arrowSign, 1.0f));
		StartCoroutine(FadeSprite(fingerSign, 1.0f));
		_animation.Play ("SwipeDownAnimation");
	}
	void OnTriggerExit2D(Collider2D col) {
		StopAllCoroutines ();
		StartCoroutine(FadeSprite(arrowSign, 0.0f));
		StartCoroutine(FadeSprite(fingerSign, 0.0f));
		_animation.Stop ();
	}
	IEnumerator FadeSprite (SpriteRenderer sr, float targetValue) {
		float _currentAlpha = sr.color.a;
		float _t = 0;
		// At speed 2 a fade takes about half a second, and it starts from the current alpha, so an
		// interrupted fade continues smoothly.
		float _fadeSpeed = 2.0f;
		Color _newColor = sr.color;
		while (_t < 1) {
			_t += Time.deltaTime * _fadeSpeed;
			_newColor.a = Mathf.Lerp(_currentAlpha, targetValue, _t);
			sr.color = _newColor;
			yield return null;
		}
		_newColor.a = targetValue;
		sr.color = _newColor;
	}
}
