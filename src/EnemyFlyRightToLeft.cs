/*
 * Flies an enemy horizontally at a fixed speed while it bobs on a cosine wave around its spawn
 * height. MsgActivate starts the movement coroutine the first time it is called. Roughly once a
 * second the enemy checks its distance and destroys itself once it lags far enough behind the
 * player. Freezing pauses the wave phase without stopping the coroutine.
 */
using System.Collections;
using UnityEngine;

public class EnemyFlyRightToLeft : BasicMovement {
	
	public float waveHeight;
	public float yFreq;
	public float timeOffset;

	/// <summary>
	/// Seconds since movement began, held constant while frozen. Unfreezing rebases _startTime so
	/// the wave resumes at the same phase. For example, frozen at 2.5 and unfrozen at Time.time 40
	/// gives a _startTime of 37.5.
	/// </summary>
	public float floatTime{
		get{
			return _hasFrozen ? _frozenTime : Time.time - _startTime;
		}
	}
	
	private bool _activated;
	
	private Vector3 _startPosition;
	private float _startTime;
	private Transform _player;
	
	private float _threshold = 10.0f;
	private float _frozenTime;
	private bool _hasFrozen;
	
	public override void Awake()
	{
		base.Awake();
		_startPosition = transform.position;
	}
	
	public override void Start()
	{
		base.Start();
		_player = GameManager.Instance.player;	
	}
	
	private IEnumerator MoveEnemy()
	{
		float t = 0;
		_startTime = Time.time;
		while(true){
			
			SetVerticalPosition(_startPosition.y+Mathf.Cos((floatTime+timeOffset)*yFreq)*waveHeight);
			
			Move();
			
			t += Time.deltaTime;
			
			// The distance check runs about once per second instead of every frame.
			if (t > 1.0f){
				t = 0;
				CheckPlayer();	
			}
			
			
			yield return null;
		}
	}
	
	private void CheckPlayer()
	{
		// For example, an enemy at x 5 with the player at x 16 gives -11, which is past -10, so
		// the enemy is removed.
		if (_transform.position.x - _player.transform.position.x < -_threshold){
			StopCoroutine("MoveEnemy");
			DestroyEnemy();
		}
	}
	
	private void DestroyEnemy()
	{
		Destroy(gameObject);	
	}

	private void MsgActivate(bool activate)
	{
		isActive = activate;
		if (activate && !_activated){
			_activated = true;
			SetHoriontalVelocity(speed * direction);
			StartCoroutine("MoveEnemy");	
		}	
	}
	
	private void MsgFreeze(bool frozen)
	{
		if (frozen)
		{
			_frozenTime = floatTime;
		} else 
		{
			_startTime = Time.time - _frozenTime;
		}
		
		_hasFrozen = frozen;
	}
}
