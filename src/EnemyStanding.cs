/*
 * Drives a ground enemy that stays near a home spot, _lastStandingPosition. It walks until it
 * strays movingThreshold from that spot, then heads back. The spot moves to the current position
 * whenever the player is seen ahead within searchDistance. If the player is behind,
 * FlipDirectionRoutine stops the enemy for directionSwitchDuration, then flips it and resumes
 * walking. Attack messages suspend the home-seeking and turning. Freeze messages cancel a pending
 * turn and reset home.
 */
using System.Collections;
using UnityEngine;

public class EnemyStanding : BasicMovement {
	
	public Vector3 rayPosition{
		get{
			return direction == 1 ? 
			transform.position - Vector3.right * halfSizeX : 
			transform.position - Vector3.left * halfSizeX;
		}
	}
	
	public float directionSwitchDuration = 1.0f;
	
	public LayerMask playerMask;
	
	public float movingThreshold = 1.0f;
	
	public float searchDistance = 4.0f;
	
	private Vector3 _lastStandingPosition;
	private Transform _player;
	private bool _isAttacking;
	
	private bool _hasTurned;
	
	private bool lookToPlayer = true;
	
	/// <summary>
	/// A sign applied on top of direction. The product speedMult*direction is the actual walking
	/// sign, so the enemy can reverse without flipping its sprite.
	/// </summary>
	private int speedMult = 1;
	
	private bool _canLookAround = true;
	
	public override void Awake ()
	{
		base.Awake();
		_lastStandingPosition = _transform.position;
	}
	
	public override void Start ()
	{
		base.Start();
		_player = GameManager.Instance.player;
		SetHoriontalVelocity(speedMult*speed*direction);
	}
	
	#region co-routines
	
	private IEnumerator MoveEnemy()
	{	
		while (true){
			
			Move();
			
			// The ray is cast from the collider's bottom edge along the walking direction. A hit
			// on playerMask makes the current position the new home.
			if (Physics2D.Raycast(_transform.position-Vector3.up*_collider.size.y/2,Vector2.right*direction*speedMult,searchDistance, playerMask)){
				_lastStandingPosition = _transform.position;
			}
			
			if (!_isAttacking && isGrounded && _canLookAround){
				if (_transform.position.x - _lastStandingPosition.x <= -movingThreshold){
					
					// Strayed left, so speedMult is chosen to make the walking sign +1. For
					// example, direction -1 gives speedMult -1, and the enemy walks right, back
					// toward home.
					speedMult = direction == -1 ? -1 : 1;
					
					SetHoriontalVelocity(speedMult*speed*direction);
					
				} else if(_transform.position.x - _lastStandingPosition.x >= movingThreshold){
					
					// Strayed right, so the walking sign becomes -1. For example, direction 1
					// gives speedMult -1, and the enemy walks left.
					speedMult = direction == -1 ? 1 : -1;
					
					SetHoriontalVelocity(speedMult*speed*direction);
					
				}	
			}
			
			// _hasTurned stays true during the wait, so the routine is not started again on every
			// frame.
			if (lookToPlayer && !_isAttacking && !_hasTurned && _canLookAround && IsPlayerInBack()){
				StartCoroutine("FlipDirectionRoutine");	
			}
			
						
			//check platform collision
			if (useGravity){
				
				// A platform within half a width plus a small frame-scaled margin ahead reverses
				// the walk.
				if (Physics2D.Raycast(_transform.position-Vector3.up*_collider.size.y/2,Vector2.right*direction*speedMult,halfSizeX + Time.deltaTime*5, platformMask)){
					speedMult *= -1;
					SetHoriontalVelocity(speedMult*speed*direction);
				}
			}
         	Debug.DrawRay(_transform.position-Vector3.up*_collider.size.y/2, Vector2.right*direction*speedMult * searchDistance, Color.red);
			yield return null;
		}
	}
	
	private IEnumerator FlipDirectionRoutine()
	{
		float t = directionSwitchDuration;
		_canLookAround = false;
		_hasTurned = true;
		SetHoriontalVelocity(0);
		while(t > 0){
			t -= Time.deltaTime;
			yield return null;
		}
		_hasTurned = false;
		_canLookAround = true;
		Flip();
		SetHoriontalVelocity(speedMult*speed*direction);
	}
	
	#endregion
	
	#region private methods
	
	private bool IsPlayerInBack()
	{
		// A one-unit band around the player's x counts as not behind, so the enemy doesn't flip
		// while level with the player.
		return (_transform.position.x < _player.position.x-1 && direction == -1) || 
			(base.transform.position.x > _player.position.x+1 && direction == 1);
	}
	
	#endregion
	
	#region messages
	
	private void MsgActivate(bool activate)
	{
		isActive = activate;
		if (activate){
			StartCoroutine("MoveEnemy");	
		} else {
			StopCoroutine("MoveEnemy");	
		}
	}
	
	private void MsgEnemyOnAttack()
	{
		_isAttacking = true;
	}
	
	private void MsgEnemyOnEndOfAttack()
	{
		_isAttacking = false;
	}
	
	private void MsgFreeze(bool frozen)
	{
		// Stopping the routine leaves its flags unset, so unfreezing clears them below. A player
		// behind at that moment gets an immediate flip.
		StopCoroutine("FlipDirectionRoutine");
		_canLookAround = !frozen;
		SetHoriontalVelocity(speedMult*speed*direction);
		_lastStandingPosition = _transform.position;
		if (!frozen)
		{
			
			_hasTurned = false;
			_canLookAround = true;
			if(IsPlayerInBack())
			{
				Flip();
			}
		}
		
		
	}
	 
	#endregion
}
