/*
 * Opens a locked door once the player touches its trigger after a key has been collected; the
 * sprite and collider it changes belong to the parent object.
 */
using UnityEngine;
using System;
using System.Collections;

// Basic door script
public class Door : MonoBehaviour 
{		
	public AudioClip sfxClip;
	public float sfxVolume = 1f;
	
	public AudioClip sfxDoorOpen;

	public Sprite doorOpened;

	public static event Action OnPlayerHasUsedTheKey;
	
	private bool _isOpen;
	/// <summary>
	/// Set by the static key event, so only doors enabled when the key is taken are unlocked.
	/// </summary>
	private bool _hasPlayerGotKey;
	private SpriteRenderer _spriteRenderer;
	private BoxCollider2D _collider;
	private float _waitTime = 0.25f;

	void Awake()
	{
		_spriteRenderer = transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		_collider = transform.parent.GetComponent<BoxCollider2D>();
	}

	void OnEnable()
	{
		CollectKey.OnPlayerHasTakeTheKey += PlayerHasGotTheKey;
	}
	
	void OnDisable()
	{
		CollectKey.OnPlayerHasTakeTheKey -= PlayerHasGotTheKey;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(!_isOpen && col.CompareTag("Player") && _hasPlayerGotKey)
		{
			// Set before the coroutine so further entries during the delay don't start a second
			// one.
			_isOpen = true;
			StartCoroutine("AnimateDoor");
		}
	}

	IEnumerator AnimateDoor() 
	{
		UnitySingleton<AudioManager>.Instance.PlayOneShot(sfxClip, sfxVolume);
		
		yield return new WaitForSeconds(_waitTime);
		
		if(OnPlayerHasUsedTheKey != null)
		{
			OnPlayerHasUsedTheKey();
		}

		UnitySingleton<AudioManager>.Instance.PlayOneShot(sfxDoorOpen, sfxVolume);
		// Disabling the parent's collider lets the player pass.
		_collider.enabled = false;
		_spriteRenderer.sprite = doorOpened;
	}

	void PlayerHasGotTheKey()
	{
		_hasPlayerGotKey = true;
	}
}
