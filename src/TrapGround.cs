/*
 * Collapses the ground after a character controller enters. The sprites flash, and after
 * waitTimeForCollapse the object is destroyed or, with canReEnable, faded and made non-solid for
 * waitTimeForReEnable, then restored.
 */
using UnityEngine;
using System.Collections;

public class TrapGround : MonoBehaviour {
	public float waitTimeForCollapse;
	
	public bool canReEnable;
	public float waitTimeForReEnable;
	
	SpriteRenderer[] _spriteRenderers;
	
	/// <summary>
	/// Set when a collapse starts and cleared only in ReEnable, so later entries are ignored until
	/// the ground returns.
	/// </summary>
	bool _playerHasGrounded = false;
	void Awake () {
		_spriteRenderers = transform.FindChild ("_Sprites").GetComponentsInChildren <SpriteRenderer>();
	}
	IEnumerator WaitAndCollapse () {
		_playerHasGrounded = true;
		CollapseFX ();
		yield return new WaitForSeconds (waitTimeForCollapse);
		if (canReEnable) {
			Disable ();
			yield return new WaitForSeconds (waitTimeForReEnable);
			ReEnable ();
		} else {
			DestroyObject();
		}
	}
	void CollapseFX () {
		StartCoroutine(FlashSprites.FlashAlpha (_spriteRenderers, 2, 0.1f, 0.5f));
	}
	void DestroyObject () {
		Destroy (gameObject);
	}
	void ReEnable () {
		for (int i = 0; i < _spriteRenderers.Length; i++) {
			_spriteRenderers[i].enabled = true;
			_spriteRenderers[i].color = Color.white;
		}
		GetComponent <BoxCollider2D >().enabled = true;
		_playerHasGrounded = false;
	}
	void Disable () {
		for(int i = 0; i < _spriteRenderers.Length; i++) {
			// Taking 0.75 from alpha leaves a white sprite at 0.25; ReEnable resets the colour to
			// white.
			_spriteRenderers[i].color -= new Color(0, 0, 0, 0.75f);
		}
		GetComponent <BoxCollider2D >().enabled = false;
	}
	void ControllerEnter2D (CharacterController2D controller) {
		if (_playerHasGrounded)
			return;
		StartCoroutine ("WaitAndCollapse");
	}
}
