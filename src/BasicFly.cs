/*
 * Moves a flying enemy toward a point just above the player once it is activated, using a
 * per-frame coroutine. It can back away when the player comes close, and it can stop when the
 * player is near. MsgActivate starts and stops the coroutine by name. MsgFreezeEnemy pauses
 * movement for a while and tells sibling components through MsgFreeze messages. Start must run
 * first, because it sets the target, the transform and the sprite child that the flight loop
 * reads.
 */
using UnityEngine;
using System.Collections;

public class BasicFly : MonoBehaviour 
{
	public float  speed;
	public float  distanceThreshold;
	public bool	protectDistance;
	public float	safeDistance;
	public bool lookToTarget = true;
	public bool lookRightAtStart = true;
	
	[HideInInspector] public Transform _target;
	[HideInInspector] public Transform _transform;
	
	public bool isActive;
	
	Transform 		_sprites;
	Vector3 		_refVelocity;
	bool			_stayStill;
	
	float _freezeDuration;
	bool _frozen;
	
	bool _isProtecting;
	
	public int direction
	{
		get
		{
			// This is 1 while the enemy is left of the aim point and -1 otherwise, including when
			// they are level.
			return (_transform.position.x < _targetPoint.x) ? 1 : -1;
		}
	}
	
	public Vector3 moveDirection
	{
		get;
		set;
	}
	
	public bool overrideMoveDirection
	{
		get;
		set;
	}
	
	public float startSpeed
	{
		get;
		private set;
	}
	
	Vector3 _targetPoint
	{
		get
		{
			// The aim is half a unit above the target's origin.
			return _target.position + Vector3.up * 0.5f;
		}
	}
	
	public  virtual void Start()
	{
		_target = UnitySingleton<GameManager>.Instance.player;
		_transform = transform;
		
		_sprites = transform.FindChild("_Sprites");
		
		if(!lookToTarget)
		{
			_sprites.localEulerAngles = (lookRightAtStart) ? Vector3.zero :new Vector3(0f,180f,0f);
		}
		
		startSpeed = speed;
		// A speed of 0 keeps the enemy in place. It still turns toward the player, because
		// UpdateFly returns only after RotateSprite.
		_stayStill = (speed == 0) ? true : false;
	}

	public void SetDirection(Vector3 newDirection)
	{
		moveDirection = newDirection;
	}
	
	public void RotateSprite()
	{
		_sprites.localEulerAngles = (_transform.position.x < _targetPoint.x) ? Vector3.zero :new Vector3(0f,180f,0f);
	}
	
	IEnumerator Fly()
	{
		while(true)
		{
			if(!overrideMoveDirection)
			{
				// Unless overrideMoveDirection is true, the direction is re-aimed at the player
				// every frame, so a value passed to SetDirection would be overwritten.
				moveDirection = _targetPoint - _transform.position;			
			}
			UpdateFly();
			yield return null;
		}
	}
	
	void UpdateFly()
	{
		if(_frozen)
		{
			return;
		}
		
		if(lookToTarget)
		{
			RotateSprite();
		}
		
		if(_stayStill)
		{
			return;
		}
		
		// This is a two-threshold switch measured from the player's origin. With distanceThreshold
		// 3 and safeDistance 5, the enemy starts fleeing at 2.5, keeps fleeing at 4 and chases
		// again past 5.
		if(protectDistance)
		{
			if(_isProtecting)
			{
				moveDirection = _transform.position - _targetPoint;

				if(Vector3.Distance(_transform.position, _target.position) > safeDistance)
				{
					_isProtecting = false;
					
					moveDirection = _targetPoint - _transform.position;
				}
			}
			else
			{
				if(Vector3.Distance(_transform.position, _target.position) < distanceThreshold && !_isProtecting)
				{
					_isProtecting = true;
					
					moveDirection = _transform.position - _targetPoint;
				}
			}
		}
		else
		{
			// Without protection, the enemy simply holds its position while it is inside
			// distanceThreshold.
			if(!protectDistance && Vector3.Distance(_transform.position, _target.position) < distanceThreshold)
			return;
		}
		
		// Normalising makes the step speed units per second, whatever the distance to the player.
		_transform.Translate(moveDirection.normalized * Time.deltaTime * speed);
	}

	/// <summary>
	/// Waits _freezeDuration seconds of scaled time. A new freeze restarts this timer rather than
	/// adding to it.
	/// </summary>
	IEnumerator UnFreezeEnemy()
	{
		float t = 0;
		while(t < _freezeDuration)
		{
			t += Time.deltaTime;
			yield return null;
		}

		_frozen = false;
		if(isActive)
		{
			// MsgFreeze reaches every component on this object with that method, such as the
			// attack and animation scripts.
			SendMessage("MsgFreeze", false, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	virtual public void MsgActivate(bool activate)
	{
		isActive = activate;
		
		if(activate)
		{
			// The coroutine is started by its string name so that StopCoroutine("Fly") can end it.
			StartCoroutine("Fly");
		}
		else
		{
			StopCoroutine("Fly");
		}
	}
	
	void MsgFreezeEnemy(float duration)
	{
		if(!isActive)
		{
			return;
		}
		
		_frozen = true;
		
		_freezeDuration = duration;
		
		StopCoroutine("UnFreezeEnemy");
		StartCoroutine("UnFreezeEnemy");
		
		SendMessage("MsgFreeze", true, SendMessageOptions.DontRequireReceiver);
	}
}
