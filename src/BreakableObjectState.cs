/*
 * Swaps the child sprite through the states array as the HealthBase health falls after player
 * hits, splitting the starting health into states.Length + 1 equal bands.
 */
using UnityEngine;
using System.Collections;

public class BreakableObjectState : MonoBehaviour {

	public Sprite[] states;

	SpriteRenderer _spriteRenderer;
	HealthBase _healthBase;

	float stateThreshold;
	float startHealth;
	
	public void Awake () {
		//Check states count
		if (states.Length == 0)
			return;

		_healthBase = 	GetComponent <HealthBase>();
		_spriteRenderer = GetComponentInChildren <SpriteRenderer>();

		// Example: health 100 with 3 states gives a threshold of 25, so losses of 25, 50 and 75
		// show states 0, 1 and 2.
		stateThreshold = (float)_healthBase.health / (float)(states.Length + 1); 
		startHealth = _healthBase.health;
	}

	void ChangeStates () {
		if (_healthBase.health > 0)
			StartCoroutine ("SetState");
	}
	IEnumerator SetState () {
		// Health is read only after the frame ends, so changes made later in the same frame are
		// counted.
		yield return new WaitForEndOfFrame ();
		int id = Mathf.FloorToInt((startHealth - _healthBase.health) / stateThreshold);
		if (id > 0)
			_spriteRenderer.sprite = states [id - 1];
	}
	public void MsgGetHitByPlayer (int attackStrength) {
		//Check states count
		if (states.Length == 0)
			return;

		ChangeStates ();
	}
	public void MsgGetHitByPlayerSpell (int attackStrength) {
		//Check states count
		if (states.Length == 0)
			return;
		
		ChangeStates ();
	}
}
