/*
 * Drives a two-phase boss that hops toward the player on a fixed floor and fires volleys. Update
 * dispatches on the phase field, then applies its own gravity to _moveVector, moves the body and
 * clamps it to the floor height that isGrounded tests against. Phase1 launches ballistic jumps
 * solved by CalculateInitialVelocity and uses SetJumpState to hold back the next jump. After five
 * jumps, Phase1To2Switch leaps to the nearer jumping point, and Phase2 runs one of two timed
 * volley coroutines, alternating between them. Each volley ends by setting Phase1 again, so the
 * two phases repeat in a loop.
 */
using UnityEngine;
using System.Collections;

public class Boss_2 : MonoBehaviour {

	/// <summary>
	/// Only Phase1 and Phase2 have per-frame handlers in Update; Start and Dead get gravity and
	/// movement only.
	/// </summary>
	public enum Phase{
		Start,
		Phase1,
		Phase2,
		Dead,
	}

	public Phase phase;

	public Transform[] jumpingPoints;

	public Transform rangedAttackRightPoint, rangedAttackLeftPoint, rangedAttackPhase2Point;
	public GameObject phase1Projectile_RightToLeft, phase1Projectile_LeftToRight;
	public GameObject phase2Projectile_RightToLeft, phase2Projectile_LeftToRight;

	private Vector3 _moveVector = Vector3.zero;
	/// <summary>
	/// Downward acceleration in units per second squared. Update, ForceMagnitude and
	/// CalculateInitialVelocity all use it, so a solved jump lands where it was aimed.
	/// </summary>
	private float _gravity = 35f;

	private Transform _transform, _player, _sprites;
	private SpriteAnimator _spriteAnimator;
	private BoxCollider2D _collider;
	private float _colliderHeight;
	/// <summary>
	/// Floor height for the body's pivot, half a collider above -20; for example, a collider 4 tall
	/// gives -18.
	/// </summary>
	private float _minimumYPosition{
		get{ 
			return -20f + _colliderHeight/2f;
		}
	}
	private Vector3 _offsetPos{
		get{
			return new Vector3(0f, _colliderHeight/2f, 0f);
		}
	}
	private bool isGrounded{
		get{ 
			return  _transform.position.y <= _minimumYPosition;
		}
	}

	/// <summary>
	/// Rest in seconds after each landing before canJump is set again.
	/// </summary>
	private float jumpInterval = 0.85f;
	/// <summary>
	/// Maximum horizontal reach of one jump; a player closer than this is targeted directly.
	/// </summary>
	private float targetLockLimit = 5f;
	/// <summary>
	/// Every jump is solved to take this many seconds.
	/// </summary>
	private float timeToTarget = 1f;
	private bool canJump;
	private Vector3 _targetPosition;
	private bool _phase1HasAttacked;
	private int _phase1JumpCount;
	private int _phase1JumpLimit = 5;
	private GameObject _phase2Projectile;
	/// <summary>
	/// Chooses the next Phase2 volley: 0 starts Phase2Attack0 and 1 starts Phase2Attack1.
	/// </summary>
	private int _phase2AttacCount;
	/// <summary>
	/// Cleared by a volley coroutine before its first yield, so Phase2 starts only one volley at a
	/// time.
	/// </summary>
	private bool _phase2CanAttack = true;

	void Awake(){
		_transform = transform;
		_collider = GetComponent<BoxCollider2D> ();
		_colliderHeight = _collider.size.y;
		_player = UnitySingleton<GameManager>.Instance.player;
		_sprites = transform.FindChild ("_Sprites");
		_spriteAnimator = GetComponent<SpriteAnimator> ();
		phase = Phase.Start;
		StartCoroutine ("StartPhase");
	}

	void Update(){
		switch (phase) {
		case Phase.Phase1:
			Phase1 ();
			break;
		case Phase.Phase2:
			Phase2 ();
			break;
		}
		// Velocity is lowered before the move, so each frame's step already includes that frame's
		// gravity.
		_moveVector.y -= _gravity * Time.deltaTime;
		_transform.Translate (_moveVector * Time.deltaTime);
		// The clamp puts the body exactly at the floor height, which is what makes the <= test in
		// isGrounded pass on landing.
		if (_transform.position.y < _minimumYPosition) {
			_transform.position = new Vector3 (_transform.position.x, _minimumYPosition, _transform.position.z);
		}
	}


	/// <summary>
	/// Idles for one second, then hops 3 units high through SetVerticalVelocity (about 14.5 units/s
	/// up, sqrt(2*3*35)) and hands off to PhaseStart.
	/// </summary>
	IEnumerator StartPhase(){
		_spriteAnimator.Play ("Idle", true);
		_sprites.localRotation = Quaternion.Euler (0f, 180f, 0f);
		yield return new WaitForSeconds (1f);
		canJump = true;
		SetVerticalVelocity (3f);
		StartCoroutine ("PhaseStart");
	}

	IEnumerator PhaseStart(){
		// This one-frame wait lets Update lift the body off the floor first. Without it, the
		// grounded loop would end at once because the boss starts the hop standing.
		yield return null;
		while (!isGrounded) {
			yield return null;
		}
		Phase1Attack ();
		yield return new WaitForSeconds (jumpInterval);
		phase = Phase.Phase1;
	}

	void Phase1(){
		// The switch waits until the last jump has landed, attacked and rested.
		if (_phase1JumpCount >= _phase1JumpLimit && isGrounded && canJump) {
			_phase1JumpCount = 0;
			Phase1To2Switch ();
			phase = Phase.Phase2;
			return;
		}
		if (isGrounded && canJump) {
			_spriteAnimator.Play ("AttackPhase1", true);
			_phase1JumpCount++;
			// The distance is measured to the player's x at floor height and z 0, so the player's
			// height does not count. Inside targetLockLimit the boss aims at the player's x;
			// otherwise it aims 5 units toward the player. For example, a boss at x 0 and a player
			// at x 12 give a target at x 5.
			if (Vector3.Distance (_transform.position, new Vector3(_player.position.x, _minimumYPosition, 0f)) < targetLockLimit) {
				_targetPosition = new Vector3(_player.position.x, _minimumYPosition, _player.position.z);
			}else if (_player.position.x > _transform.position.x) {
				_targetPosition = new Vector3 (_transform.position.x + targetLockLimit, _minimumYPosition, 0f);
			} else {
				_targetPosition = new Vector3 (_transform.position.x - targetLockLimit, _minimumYPosition, 0f);
			}

			// Both parts come from the same solved velocity. For a floor-level target the vertical
			// part is 17.5.
			SetHorizontalVelocity (CalculateInitialVelocity (_targetPosition, _transform.position).x);
			SetVerticalVelocityRaw (CalculateInitialVelocity (_targetPosition, _transform.position).y);
			// SetJumpState clears canJump and restores it only after landing plus jumpInterval, so
			// this branch runs once per jump.
			StartCoroutine ("SetJumpState");
			if (_player.position.x > _transform.position.x) {
				_sprites.localRotation = Quaternion.Euler (0f, 0f, 0f);
			} else {
				_sprites.localRotation = Quaternion.Euler (0f, 180f, 0f);
			}
		} else if (isGrounded && !canJump) {
			_spriteAnimator.Play ("Idle", true);
			_moveVector = Vector3.zero;
			if (!_phase1HasAttacked) {
				Phase1Attack ();
			}
		}
	}

	/// <summary>
	/// Jumps to whichever jumping point is nearer; a tie goes to point 0. Point 1 pairs with the
	/// LeftToRight projectile and 0-degree facing, point 0 with RightToLeft and 180 degrees.
	/// canJump is left true because no SetJumpState is started.
	/// </summary>
	void Phase1To2Switch(){
		if (Vector3.Distance (_transform.position, jumpingPoints [0].position) > Vector3.Distance (_transform.position, jumpingPoints [1].position)) {
			_targetPosition = new Vector3(jumpingPoints[1].position.x, _minimumYPosition, 0f);
			_phase2Projectile = phase2Projectile_LeftToRight;
			_sprites.localRotation = Quaternion.Euler (0f, 0f, 0f);
		} else {
			_targetPosition = new Vector3(jumpingPoints[0].position.x, _minimumYPosition, 0f);
			_phase2Projectile = phase2Projectile_RightToLeft;
			_sprites.localRotation = Quaternion.Euler (0f, 180f, 0f);
		}
		_spriteAnimator.Play ("Idle", true);
		SetHorizontalVelocity (CalculateInitialVelocity (_targetPosition, _transform.position).x);
		SetVerticalVelocityRaw (CalculateInitialVelocity (_targetPosition, _transform.position).y);
	}

	/// <summary>
	/// Acts only while grounded, so the volley waits until the switch jump has landed. Velocity is
	/// zeroed on every grounded frame.
	/// </summary>
	void Phase2(){
		if (isGrounded) {
			_moveVector = Vector3.zero;
			if (_phase2CanAttack && _phase2AttacCount == 0) {
				_phase2AttacCount++;
				StartCoroutine ("Phase2Attack0");
			} else if (_phase2CanAttack && _phase2AttacCount == 1) {
				StartCoroutine ("Phase2Attack1");
				_phase2AttacCount = 0;
			}
			// Loops PreAttackPhase2 unless a shot animation or the closing Idle is playing.
			if (!_spriteAnimator.IsPlaying("AttackPhase2") && !_spriteAnimator.IsPlaying("Idle")) {
				_spriteAnimator.Play ("PreAttackPhase2", true);
			}
		}
	}

	/// <summary>
	/// Runs synchronously up to its first yield while still inside Phase1, so canJump is false
	/// before Update moves the body. The one-frame yield lets the body leave the floor before the
	/// grounded loop tests it.
	/// </summary>
	IEnumerator SetJumpState(){
		canJump = false;
		_phase1HasAttacked = false;
		yield return null;
		while (!isGrounded) {
			yield return null;
		}
		if (isGrounded) {
			yield return new WaitForSeconds (jumpInterval);
			canJump = true;
		}
	}

	/// <summary>
	/// Fires the left-to-right and right-to-left projectiles in the same frame.
	/// </summary>
	void Phase1Attack(){
		_phase1HasAttacked = true;
		Instantiate (phase1Projectile_LeftToRight, rangedAttackRightPoint.position, Quaternion.identity);
		Instantiate (phase1Projectile_RightToLeft, rangedAttackLeftPoint.position, Quaternion.identity);
	}

	/// <summary>
	/// Fires 15 shots in five groups (3, 2, 4, 3, 3) with fixed pauses, about 10.1 s including the
	/// 0.5 s lead-in and the 1.5 s idle. It then returns to Phase1 and re-enables attacks, and it
	/// triggers AidFromAlliance when the card is held.
	/// </summary>
	IEnumerator Phase2Attack0(){
		_phase2CanAttack = false;
		yield return new WaitForSeconds (0.5f);
		for (int count = 0; count < 5; count++) {
			if (count == 0) {
				for (int i = 0; i < 3; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 1) {
				yield return new WaitForSeconds (0.9f);
				for (int i = 0; i < 2; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 2) {
				yield return new WaitForSeconds (0.75f);
				for (int i = 0; i < 4; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 3) {
				yield return new WaitForSeconds (0.75f);
				for (int i = 0; i < 3; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.9f);
				}
			}else if (count == 4) {
				for (int i = 0; i < 3; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			}
		}
		_spriteAnimator.Play ("Idle", true);
		yield return new WaitForSeconds (1.5f);
		// _phase1JumpCount was already reset by the switch, so Phase1 begins a fresh series of
		// five jumps.
		phase = Phase.Phase1;
		_phase2CanAttack = true;
		if (UnitySingleton<CardManager>.Instance.hasAidFromAllianceCard) {
			UnitySingleton<CardManager>.Instance.AidFromAlliance ();
		}
	}

	/// <summary>
	/// Fires 12 shots in four groups (2, 2, 4, 4), about 9.9 s in all, then returns to Phase1 like
	/// Phase2Attack0 but without the alliance aid.
	/// </summary>
	IEnumerator Phase2Attack1(){
		_phase2CanAttack = false;
		yield return new WaitForSeconds (0.5f);
		for (int count = 0; count < 4; count++) {
			if (count == 0) {
				for (int i = 0; i < 2; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 1) {
				yield return new WaitForSeconds (0.9f);
				for (int i = 0; i < 2; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 2) {
				yield return new WaitForSeconds (0.9f);
				for (int i = 0; i < 4; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.25f);
				}
			} else if (count == 3) {
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < 4; i++) {
					Instantiate (_phase2Projectile, rangedAttackPhase2Point.position, Quaternion.identity);
					_spriteAnimator.Play ("AttackPhase2", false);
					yield return new WaitForSeconds (0.9f);
				}
			}
		}
		_spriteAnimator.Play ("Idle", true);
		yield return new WaitForSeconds (1.5f);
		phase = Phase.Phase1;
		_phase2CanAttack = true;
	}

	void SetHorizontalVelocity( float newSpeed ){
		_moveVector.x = newSpeed;
	}
	/// <summary>
	/// Takes a height, not a speed: ForceMagnitude turns it into the launch speed that peaks at
	/// that height, v = sqrt(2gh).
	/// </summary>
	void SetVerticalVelocity( float newSpeed ){
		_moveVector.y = ForceMagnitude (newSpeed);
	}

	void SetVerticalVelocityRaw( float newSpeed ){
		_moveVector.y = newSpeed;
	}

	float ForceMagnitude (float yForce){
		return Mathf.Sqrt (2f * yForce * Mathf.Abs (_gravity));
	}

	/// <summary>
	/// Solves the launch velocity that reaches targetPosition after exactly timeToTarget seconds
	/// under _gravity. Horizontal speed is distance over time along the xz direction, and vertical
	/// speed is dy/t + g*t/2. For example, a target 5 units right at the same height gives x 5 and
	/// y 17.5, with the apex after 0.5 s. A zero horizontal distance gives zero horizontal speed,
	/// because the normalized zero vector is zero.
	/// </summary>
	Vector3 CalculateInitialVelocity( Vector3 targetPosition, Vector3 currentPosition ){
		Vector3 currentToTargetDisplacement = targetPosition - currentPosition;
		Vector3 horizDisplacement = currentToTargetDisplacement;
		horizDisplacement.y = 0f;
		float verticalDisplacement = currentToTargetDisplacement.y;
		float horizDistance = horizDisplacement.magnitude;
		float flightTime = timeToTarget;
		float vertForce = (verticalDisplacement/flightTime) + 0.5f*_gravity*flightTime;
		float horizForce = horizDistance/flightTime;
		Vector3 velocity = horizDisplacement.normalized;
		velocity *= horizForce;
		velocity.y = vertForce;
		return velocity;
	}
}
