/*
 * Moves an object back and forth along a horizontal or vertical segment centred on where it
 * starts, shaping each leg with an animation curve and optionally adding a sideways wobble. Awake
 * works out the segment ends, Start places the object, and the MoveBasic coroutine, started and
 * stopped through MsgActivate, drives it each frame. All timing reads customTime, which
 * MsgFreezeEnemy and FreezeTimeCounter pause and then shift, so motion resumes where it stopped.
 */
using UnityEngine;
using System.Collections;

public class BasicMove : MonoBehaviour
{
	public enum MoveDirection
	{
		Horizontal, Vertical
	}
	public MoveDirection moveDirection;
	public float speed;
	public int range;
	public bool oneShot;
	public float timeOffset;
	public float waitOnStart;
	public AnimationCurve forwardCurve;
	public float waitOnForwardCurveEnd;
	public AnimationCurve backwardCurve;
	public float waitOnBackwardCurveEnd;
	public bool useTowardsCurve;
	public AnimationCurve towardsCurve;
	public float towardsCurveMultiplier;
	public float towardsCurveSpeed;
	public bool centerTowardsCurve;
	public bool reverseMovement;
	public bool startAtZero;
	public bool flipWhenDirectionChanges;
	public bool lookToPlayer;

	public bool showGizmo;
	public bool useVisualLines;
	public GameObject startObject;
	public GameObject endObject;
	public GameObject middleObject;

	// BOTLAR
	public AudioClip loopSfx;
	public bool useTriggerSfx;
	public float triggerTime;
	public AudioClip triggerSfx;
	public float sfxVolume = 1;
	bool _canPlayTriggerSfx = true;
	
	private Transform _transform;
	private Transform _sprites;
	private Vector3 _startPosition;
	private Vector3 _startPoint;
	private Vector3 _endPoint;
	private Vector3 _startPointOrig;
	private Vector3 _endPointOrig;
	private Vector3 _spritesStartLocalEulerAngles;
	private Transform _player;
	private int _movementDirection;
	private bool _isActive;
	private bool _oneShotFinished;


	// FREEZING
	private bool _frozen;
	private float _frozenTime;
	private float _freezeDuration;
	private float _passedTimeWhileFreezeing;
	/// <summary>
	/// While frozen this returns the time captured at the freeze; otherwise it subtracts all frozen
	/// time. Frozen at 10 for 2 seconds, it reads 10 throughout, then Time.time 12.5 minus 2 gives
	/// 10.5.
	/// </summary>
	public float customTime
	{
		get
		{
			return _frozen ? _frozenTime : Time.time -_passedTimeWhileFreezeing ;
		}
	}


	
	public int movementDirection 
	{
		get
		{
			return _movementDirection;
		}
	}
		
	/// <summary>
	/// Both curves feed the same start-to-end Lerp, so to bring the object back a backward curve
	/// has to fall from 1 toward 0.
	/// </summary>
	private AnimationCurve _animCurve
	{
		get
		{
			return _movementDirection == 1 ? forwardCurve : backwardCurve;
		}
	}
			
	int reverseMovementDirection
	{
		get
		{
			return reverseMovement ? -1 : 1;
		}
	}

	void Awake()
	{
		_transform = transform;
		_sprites = _transform.FindChild("_Sprites");
		// This turns speed into curve progress per second, so a leg lasts range divided by the set
		// speed: speed 4 and range 8 give 0.5, a 2 second leg.
		speed = speed/range;
		_spritesStartLocalEulerAngles = _sprites.localEulerAngles;
		_movementDirection = 1;
		if(moveDirection == MoveDirection.Horizontal)
		{
			lookToPlayer = false;
		}
		switch(moveDirection)
		{
		case MoveDirection.Horizontal:
			_startPointOrig = _transform.position - Vector3.right * range/2;
			_endPointOrig = _transform.position + Vector3.right * range/2;
			// The Orig points ignore reverseMovement and only place the dotted line. With position
			// (0,0) and range 4, start is (-2,0) and end (2,0), swapped when reversed.
			_startPoint = _transform.position - reverseMovementDirection * Vector3.right * range/2;
			_endPoint = _transform.position + reverseMovementDirection * Vector3.right * range/2;
			break;
		case MoveDirection.Vertical:
			_startPointOrig = _transform.position + Vector3.up * range/2;
			_endPointOrig = _transform.position - Vector3.up * range/2;
			// Vertical movers start at the top and end at the bottom unless reversed.
			_startPoint = _transform.position + reverseMovementDirection * Vector3.up * range/2;
			_endPoint = _transform.position - reverseMovementDirection * Vector3.up * range/2;
			break;
		}
		if(useVisualLines) CreateDottedLines();
	}

	void Start()
	{
		_player = UnitySingleton<GameManager>.Instance.player;
		float _currentTime = startAtZero ? 0 : timeOffset;
		// This matches the progress of MoveBasic's first frame, timeOffset times speed, unless
		// startAtZero places it at progress 0.
		_transform.position = Vector3.Lerp(_startPoint, _endPoint, _animCurve.Evaluate(_currentTime * speed));
	}	

	void OnDrawGizmos()
	{
	}

	void CreateDottedLines()
	{
		// Markers go under this object's grandparent, so it needs a parent that itself has a
		// parent.
		Transform _parent = transform.parent.parent.transform;

		GameObject _s = Instantiate(startObject, _startPointOrig, Quaternion.identity) as GameObject;
		GameObject _e = Instantiate(endObject, _endPointOrig, Quaternion.identity) as GameObject;
		_s.transform.parent = _parent;
		_e.transform.parent = _parent;

		// Range 4 puts middle markers at offsets 1, 2 and 3, stepping right for horizontal movers
		// and down for vertical ones.
		for(int i = 1; i < range; i++)
		{
			Vector3 _pos = _startPointOrig;
			if(moveDirection == MoveDirection.Vertical)
			{
				_pos.y = _startPointOrig.y-i;
			}
			else 
			{
				_pos.x = _startPointOrig.x+i;
			}
			GameObject _gObj = Instantiate(middleObject, _pos, Quaternion.identity) as GameObject;
			_gObj.transform.parent = _parent;
		}
	}

	IEnumerator MoveBasic()
	{

		yield return new WaitForSeconds(waitOnStart);
		float _startTime = customTime;
		while(_isActive)
		{
			float _currentTime = (customTime - _startTime + timeOffset) * speed;

			// BOT SFX
			if(useTriggerSfx && _currentTime > triggerTime && _canPlayTriggerSfx)
			{
				_canPlayTriggerSfx = false;
				UnitySingleton<AudioManager>.Instance.PlayOneShot(triggerSfx, sfxVolume);
			}

			// A leg ends two frames' worth after progress reaches 1; Lerp clamps its factor, so
			// the object rests at the curve's end meanwhile.
			if(_currentTime >= 1 + Time.deltaTime*2)
			{
				if(_movementDirection == 1)
				{
					// The rest of this pass still runs; the loop exits on its next check.
					if(oneShot)
					{
						_isActive = false;
						_oneShotFinished = true;
					}
					// With DontRequireReceiver nothing fails when no component on this GameObject
					// handles the message.
					SendMessage("MsgOnEndOfForwardCurve", SendMessageOptions.DontRequireReceiver);
					if(waitOnForwardCurveEnd > 0) 
					{
						yield return new WaitForSeconds(waitOnForwardCurveEnd);
					}
				}
				else if(_movementDirection == -1)
				{
					// BOT SFX
					if(useTriggerSfx)
					{
						_canPlayTriggerSfx = true;
					}

					SendMessage("MsgOnEndOfBackwardCurve", SendMessageOptions.DontRequireReceiver);
					if(waitOnBackwardCurveEnd > 0) 
					{
						yield return new WaitForSeconds(waitOnBackwardCurveEnd);
					}
				}
				_movementDirection *= -1;
				// Adding timeOffset here cancels the offset in the progress formula, so each later
				// leg starts at 0 and the offset shifts only the first leg.
				_startTime = this.customTime + timeOffset ;
			}
			// The Lerp reassigns the position every frame, so the wobble below is added fresh each
			// time instead of piling up.
			_transform.position = Vector3.Lerp(_startPoint, _endPoint, _animCurve.Evaluate((this.customTime - _startTime + timeOffset) * speed));
			
			if(useTowardsCurve)
			{
				if(moveDirection == MoveDirection.Horizontal)
				{
					// The wobble follows absolute time, not leg progress; centring subtracts 0.5
					// so a 0 to 1 curve swings both ways. Value 0.8, multiplier 2, centred, lifts
					// it 0.6.
					_transform.position += new Vector3(0, (towardsCurve.Evaluate(this.customTime * towardsCurveSpeed) - (centerTowardsCurve ? 0.5f : 0))*towardsCurveMultiplier, 0);
				}
				else if(moveDirection == MoveDirection.Vertical)
				{
					_transform.position += new Vector3((towardsCurve.Evaluate(this.customTime * towardsCurveSpeed) - (centerTowardsCurve ? 0.5f : 0))*towardsCurveMultiplier, 0, 0);
				}
				
			}
			if(flipWhenDirectionChanges) 
			{
				switch(moveDirection)
				{
				case MoveDirection.Horizontal:
					_sprites.localEulerAngles = _movementDirection == 1 ? _spritesStartLocalEulerAngles + new Vector3(0, 0, 0) : _spritesStartLocalEulerAngles + new Vector3(0, 180, 0);
					break;
				case MoveDirection.Vertical:
					// Backward legs turn the sprites 180 degrees, about Y when horizontal and
					// about X when vertical.
					_sprites.localEulerAngles = _movementDirection == -1 ? _spritesStartLocalEulerAngles + new Vector3(180, 0, 0) : _spritesStartLocalEulerAngles + new Vector3(0, 0, 0);
					break;
				}
			}
			else if(lookToPlayer)
			{
				// Because Awake clears lookToPlayer for horizontal movers, only vertical ones turn
				// to face the player here.
				_sprites.localEulerAngles = _transform.position.x > _player.position.x ? _spritesStartLocalEulerAngles + new Vector3(0, 180, 0) : _spritesStartLocalEulerAngles + new Vector3(0, 0, 0);
			}
			if(!_frozen && loopSfx != null && !_isPlayingLoopSfx) 
			{
				_isPlayingLoopSfx = true;
				_playingSource = UnitySingleton<AudioManager>.Instance.Play(loopSfx, _transform, sfxVolume, false);

			}
			// The flag follows whether the returned source still exists, so the loop sound
			// restarts once that source is gone.
			_isPlayingLoopSfx = _playingSource ? true : false;
			yield return null;
		}
	}	
	
	IEnumerator FreezeTimeCounter()
	{
		float _t = 0f;
		// Every frame of the freeze adds to the total that customTime subtracts.
		while(_t<_freezeDuration)
		{
			_t += Time.deltaTime;
			_passedTimeWhileFreezeing += Time.deltaTime;
			yield return null;
		}
		_frozen = false;
		if(_isActive)
		{
			SendMessage("MsgFreeze", false, SendMessageOptions.DontRequireReceiver);	
		}
	}

	void MsgActivate(bool activate)
	{
		// A finished one-shot mover ignores activation, and deactivation only applies to movers
		// that are not one-shot.
		if(activate && (!oneShot || (oneShot && !_oneShotFinished)))
		{
			_movementDirection = 1;
			_isActive = activate;
			// Starting by name lets the StopCoroutine call by name stop it.
			StartCoroutine("MoveBasic");
		}
		else if(!activate && !oneShot)
		{
			_isActive = false;
			StopCoroutine("MoveBasic");
		}
	}
	void MsgFreezeEnemy(float duration)
	{
		if(!_isActive) return;
		_frozen = true;
		_freezeDuration = duration;
		_frozenTime = Time.time -_passedTimeWhileFreezeing ;
		// Restarting the countdown makes a new freeze replace what remained of the previous one.
		StopCoroutine("FreezeTimeCounter");
		StartCoroutine("FreezeTimeCounter");
		SendMessage("MsgFreeze", true, SendMessageOptions.DontRequireReceiver);
	}

	AudioSource _playingSource;
	bool _isPlayingLoopSfx;
}
