/*
 * Bobs a hint object up and down while it is activated, and makes its sprite transparent when a
 * hidden place is entered and opaque again on leaving. The object destroys itself in Awake unless
 * the HintForHiddenPlaces save flag is set.
 */
using UnityEngine;
using System.Collections;

public class HintFX : MonoBehaviour {
	private bool _canAnimate;
	private SpriteRenderer _spriteRenderer;
	
	private Color _onEnterColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private Color _onExitColor = Color.white;
	
	private void Awake() {
		// the sprite not the 3d object 
		_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    if (!SaveData.GetBool("HintForHiddenPlaces", false)) Destroy(gameObject);
  }
	
	private void OnEnable() {
		HiddenPlaceTrigger.OnEnterHiddenPlace += SetVisibility;
	}
	
	private void OnDisable() {
		HiddenPlaceTrigger.OnEnterHiddenPlace -= SetVisibility;
	}
	
	private void MsgActivate(bool activate) {
		_canAnimate = activate;
		// The coroutine is started by name so that the string overload of StopCoroutine can stop
		// it.
		if(activate) StartCoroutine("AnimateObject");
		else StopCoroutine("AnimateObject");
	}
	
	IEnumerator AnimateObject() {
		float _yPosition = 0.0f;
		Vector3 _currentPosition = transform.position;
    // Each frame offsets y from the position captured when the coroutine started by sin(time * 3)
    // * 0.25, a swing of ±0.25 units with a period of about 2.1 s.
    while(_canAnimate) {
			_yPosition = Mathf.Sin(Time.time * 3.0f) * 0.25f;
			transform.position = _currentPosition + new Vector3(0, _yPosition, 0);
			yield return null;
		}
	}
	
	private void SetVisibility(bool enter) {
		_spriteRenderer.color = enter ? this._onEnterColor : this._onExitColor;
	}
}
