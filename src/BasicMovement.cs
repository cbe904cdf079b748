/*
 * Moves a ground enemy by an explicit velocity each time Move is called. With gravity on, it
 * ray-casts down to find the floor, accelerates downward and snaps up when it sinks below the
 * floor line. After each move, the velocity is re-derived from the real displacement, so snaps
 * feed back into it. The Set* methods and Flip change the velocity between moves. A freeze message
 * zeroes horizontal speed and blocks Move and SetVerticalPosition until a coroutine restores speed
 * * direction.
 */
using UnityEngine;
using System.Collections;

public class BasicMovement : BasicAttributes 
{	
	public bool  useGravity;
	public bool  snapToGround = true;

	public float gravity;
	public float speed;
	public float  jumpSpeed = 2.0f;
	public bool  moveRightAtStartUp = true;
	public bool  spritesLooksForward = true;
	public bool rotateToForward;

	 Vector3  _lastPosition;
	 Vector3  _deltaMovement;
	 Vector3  _velocity;

	float _clampedYPos;
	float _freezeDuration;
	bool _frozen;

	public  Vector3  velocity
	{
		get
		{
			return _velocity;
		}
	}
	
	public bool isGrounded
	{
		get;
		private set;
	}
	
	public override void Awake()
	{
		base.Awake();
		
		if(snapToGround && !useGravity)
		{				
			transform.position = new Vector3(transform.position.x, Physics2D.Raycast(transform.position, -Vector2.up, 6, platformMask).point.y + halfSizeY, transform.position.z);
		}
	}
	
	public virtual void Start()
	{
		// Base Awake leaves direction at 0, so 0 here means that nothing has preset it. A
		// direction set earlier is kept.
		if(direction == 0)
		{
			direction = (moveRightAtStartUp) ? 1 : -1;
		}
		
		FlipSprite();
	}
	
	public void SetVelocity(Vector2 vel)
	{
		_velocity = vel;
	}

	public void SetHoriontalVelocity(float xVel)
	{				
		_velocity.x = xVel;
	}

	public void SetVerticalVelocityRaw(float yVel)
	{			
		_velocity.y = yVel;
	}

	public void SetVerticalVelocity(float yVel)
	{			
		// This turns a jump height into a launch speed with v = sqrt(2 * h * |g|). A height of 2
		// with gravity 9.8 gives about 6.26.
		_velocity.y = ForceMagnitude(yVel);
	}
	
	public void SetVerticalPosition(float yPos)
	{
		if(_frozen)
		{
			return;
		}
		
		Vector3 position = _transform.position;
		position.y = yPos;
		_transform.position = position;
	}
	
	public void Flip()
	{
		FlipDirection();
		
		if(spritesLooksForward)
		{
			FlipSprite();
		}
	}
	
	public void FlipDirection()
	{
		direction *= -1;
		// Negating velocity x as well makes the reversal take effect on the next Move, not only on
		// the next speed assignment.
		_velocity.x *= -1;
	}
	
	public void Move()
	{
		if(_frozen)
		{
			return;
		}
		
		_lastPosition = _transform.position;
		
		if(useGravity)
		{
			// The ray starts at the collider's bottom edge and reaches 20 units down. The floor
			// line is the hit point plus the half height plus 0.01.
			_clampedYPos = Physics2D.Raycast(transform.position - Vector3.up * halfSizeY, -Vector2.up, 20, platformMask).point.y + halfSizeY + 0.01f;
			
			_velocity.y -= gravity * Time.deltaTime;	
		}
		
		// When time is paused, nothing moves, but the post-move step still runs.
		if(Time.timeScale > 0)
		{
			_transform.Translate(velocity * Time.deltaTime, Space.World);
		}
		
		CallLateUpdate();
	}
	
	void CallLateUpdate()
	{
		if(useGravity)
		{
			if(_clampedYPos > _transform.position.y)
			{
				isGrounded = true;
				
				_transform.position = new Vector3(_transform.position.x, _clampedYPos, _transform.position.z);
				// Standing still gives no displacement below, so the fall speed is cancelled here.
				_velocity.y = 0;
			}
			else
			{
				isGrounded = false;
			}
		}
		
		//calculate velocity after translate the character 
		
		_deltaMovement = transform.position - _lastPosition;
		
		if(_deltaMovement.sqrMagnitude > 0)
		{
			// If the enemy moved 0.1 units in a 0.02 s frame, the velocity becomes 5 units per
			// second along that displacement.
			_velocity = (transform.position - _lastPosition) / Time.deltaTime;
		}
		
		if(rotateToForward && (velocity != Vector3.zero))
		{
			Quaternion rotation = Quaternion.LookRotation(velocity);
			// The pitch of the velocity, signed by direction, becomes the Z tilt, so the body
			// leans along its path.
			_transform.eulerAngles = new Vector3(_transform.eulerAngles.x,_transform.eulerAngles.y,direction * -rotation.eulerAngles.x);			
		}
	}

	float ForceMagnitude(float yForce)
	{
		return Mathf.Sqrt(2 * yForce * Mathf.Abs(gravity));
	}
	
	IEnumerator UnFreezeEnemy()
	{
		float t = 0;
		while(t < _freezeDuration)
		{
			t += Time.deltaTime;
			yield return null;
		}
		
		// Unfreezing restores full patrol speed in the current direction, not the velocity held
		// before the freeze.
		SetHoriontalVelocity(speed * direction);
		_frozen = false;
		
		if(isActive)
		{
			SendMessage("MsgFreeze", false, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void MsgFreezeEnemy(float duration)
	{
		if(!isActive)
		{
			return;
		}
		
		_frozen = true;
		// Move returns early while frozen, and the horizontal speed is zeroed so that nothing
		// carries over.
		SetHoriontalVelocity(0);
		
		_freezeDuration = duration;

		StopCoroutine("UnFreezeEnemy");
		StartCoroutine("UnFreezeEnemy");
		
		SendMessage("MsgFreeze", true, SendMessageOptions.DontRequireReceiver);
	}
}
