/*
 * Turns input into player movement, facing, jumps, attacks and sounds. Update does nothing while
 * paused or while _handleInput is false. Otherwise it starts the game on the first movement or
 * jump, reads input in HandleInput, then moves horizontal velocity toward the input axis times
 * parameters.speed. Static events subscribed in OnEnable (death, end of level, level doors and the
 * start-up camera move) switch _handleInput. Attacks go to PlayerAttack, and animations go to
 * PlayerAnimator on the same object.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	[HideInInspector]
	public PlayerParameters parameters;

	public AudioClip footStep;
	public AudioClip[] attackSfx;
	public AudioClip jumpSfx;
	public AudioClip doubleJumpSfx;
	public AudioClip landingSfx;
	public AudioClip[] secretFoundSfx;
	public AudioClip[] enemyDestoyShoutSfx;

	public GameObject manacollectFX;
	public GameObject lifeCollectFX;
	public GameObject playerDeathFX;

	private CharacterController2D _controller;
	private PlayerAttack _attack;
	private Transform _sprites;

	private PlayerAnimator _playerAnimator;
	private PlayerAttack _playerAttack;

	private float _normalizeHorizontalSpeed;
	
	private int _attackId;
	
	private bool _isPlayigFootStepSfx;
	private float _footStepStartTime;
	private float _footStepSfxRate = 0.3f; // sec
	
	private bool _isPlayingLandingSfx;

	// shout
	private int _enemyDestroyShoutRate = 5;
	private float _lastShoutTime;
	private float _shoutInterval = 5;

	private bool _handleInput = true;

	#region Properties
	public bool isFacingRight { get; private set; }
	public int attackId {
		get {
			// _attackId keeps increasing, and the modulo cycles through three attack clips. This
			// means attackSfx needs at least three entries.
			return _attackId % 3;
		}
	}
	#endregion

	#region MonoBehaviour callbacks
	void Awake() {
		_sprites = transform.FindChild("_Sprites");
		_controller = GetComponent<CharacterController2D>();
		_attack = GetComponent<PlayerAttack>();
		_playerAnimator = GetComponent<PlayerAnimator>();
		_playerAttack = GetComponent<PlayerAttack>();

		isFacingRight = true;

		// The effect objects are spawned at the player and parented to it so that they move with
		// it.
		var lifeCollectEffect = Instantiate(lifeCollectFX, transform.position, Quaternion.identity) as GameObject;
		var manaCollectEffect = Instantiate(manacollectFX, transform.position, Quaternion.identity) as GameObject;
		var playerDeathEffect = Instantiate(playerDeathFX, transform.position, Quaternion.identity) as GameObject;

		lifeCollectEffect.transform.parent = transform;
		manaCollectEffect.transform.parent = transform;
		playerDeathEffect.transform.parent = transform;
	}

	void OnEnable() {
		GameManager.PlayerIsDead += DisableInput;
		GameManager.OnEndOfLevel += AutomaticInput;
		LevelDoorTrigger.ActivateInputs += LevelDoorEntered;
		HiddenPlaceTrigger.OnEnterHiddenPlace += SecretFound;
		EnemyHealth.OnEnemyDie += EnemyDied;
		StartUpCameraMove.OnActivatePlayerController += ActivateControl;
	}

	void OnDisable() {
		GameManager.PlayerIsDead -= DisableInput;
		GameManager.OnEndOfLevel -= AutomaticInput;
		LevelDoorTrigger.ActivateInputs -= LevelDoorEntered;
		HiddenPlaceTrigger.OnEnterHiddenPlace -= SecretFound;
		EnemyHealth.OnEnemyDie -= EnemyDied;
		StartUpCameraMove.OnActivatePlayerController -= ActivateControl;
	}

	public void Update() {
		// A time scale of 0 counts as paused.
		if (Time.timeScale == 0) { // pause
			return;
		}
		
		if (!_handleInput) {
			return;
		}

		if (!UnitySingleton<GameManager>.Instance.gameHasStarted) {
			// At this point _normalizeHorizontalSpeed still holds the previous frame's axis value,
			// because HandleInput refreshes it below.
			if (_normalizeHorizontalSpeed != 0 || UnitySingleton<InputManager>.Instance.JumpButtonDown() || UnitySingleton<InputManager>.Instance.JumpButtonDown()){
				UnitySingleton<GameManager>.Instance.GameHasStarted();
			}
		}

		HandleInput();
		
		float acceleration = _controller.State.IsGrounded ? parameters.speedAccelerationOnGround : parameters.speedAccelerationInAir;
		// The Lerp factor is deltaTime times acceleration. For example, at 60 fps on the ground
		// with acceleration 30 the factor is 0.5, so velocity goes from 0 to 3 in the first frame
		// toward a speed of 6.
		_controller.SetHorizontalForce(Mathf.Lerp(_controller.Velocity.x, _normalizeHorizontalSpeed * parameters.speed, Time.deltaTime * acceleration));
	}
	#endregion

	#region public methods
	public void PlayMeleeAttackSfx() {
		_attackId++;
		UnitySingleton<AudioManager>.Instance.PlayOneShot(attackSfx[attackId], 1);
	}
	#endregion

	#region private methods
	private void HandleInput() {
		_normalizeHorizontalSpeed = UnitySingleton<InputManager>.Instance.GetHorzontalAxis();
		// Turning happens only when the axis reads exactly 1 or -1. It is also blocked while
		// either attack is cooling down, so the player cannot turn during an attack.
		if (_normalizeHorizontalSpeed == 1) {
			if (!isFacingRight && _playerAttack.canAttack && _playerAttack.canSpellAttack) {
				Flip();
			}
		} else if (_normalizeHorizontalSpeed == -1) {
			if (isFacingRight && _playerAttack.canAttack && _playerAttack.canSpellAttack) {
				Flip();
			}
		}

		// A double jump is tried first. Otherwise, holding down while grounded drops through a
		// one-way platform. Otherwise a normal jump happens if the controller allows it.
		if (UnitySingleton<InputManager>.Instance.JumpButtonDown()) {
			if (_controller.CanDoubleJump) {
				_controller.DoubleJump();
				_playerAnimator.DoubleJump();
				UnitySingleton<AudioManager>.Instance.PlayOneShot(doubleJumpSfx, 0.5f);
			} else if (_controller.State.IsGrounded && UnitySingleton<InputManager>.Instance.VerticalButtonDown()) {
				_controller.DisableOneWayPlatformCollision();
				UnitySingleton<AudioManager>.Instance.PlayOneShot(jumpSfx, 0.5f);
			} else if (_controller.CanJump){
				_controller.Jump();
				_playerAnimator.Jump();
				UnitySingleton<AudioManager>.Instance.PlayOneShot(jumpSfx, 0.5f);
			}
		}

		if (_controller.State.IsGrounded && UnitySingleton<InputManager>.Instance.TouchInputs()) {
			_controller.DisableOneWayPlatformCollision();
			UnitySingleton<AudioManager>.Instance.PlayOneShot(jumpSfx, 0.5f);
			UnitySingleton<InputManager>.Instance.swipeDown = false;
		}

		// Fire takes priority over spell in the same frame. Melee only starts the animation here,
		// and the facing is passed to PlayerAttack for the hit box.
		if (UnitySingleton<InputManager>.Instance.FireButtonDown()) {
			if (_attack.canAttack) {
				_playerAnimator.MeleeAttack();
				_attack.isFacingRight = isFacingRight;
			}
		} else if (UnitySingleton<InputManager>.Instance.SpellAttackButtonDown()) {
			_attack.SpellAttack(isFacingRight);
		}


		if (_normalizeHorizontalSpeed != 0 && _controller.State.IsGrounded) {
			if (_controller.State.IsGrounded) {
				PlayFootStepSfx();
			}
		} else {
			StopCoroutine("PlayDelaySfx");
		}

		// The landing clip plays once each time the player touches down, and the flag resets when
		// the player leaves the ground. It also plays once when the player first stands on the
		// ground.
		if (_controller.State.IsGrounded && !_isPlayingLandingSfx) {
			_isPlayingLandingSfx = true;
			UnitySingleton<AudioManager>.Instance.PlayOneShot(landingSfx, 1);
		} else if (!_controller.State.IsGrounded) {
			_isPlayingLandingSfx = false;
		}
	}

	void Flip() {
		// Facing is shown by turning _Sprites 180 degrees about Y. The rotation is chosen from the
		// old facing before the flag is switched.
		_sprites.localEulerAngles = isFacingRight ? new Vector3(0, 180, 0) : Vector3.zero;
		isFacingRight = !isFacingRight;

	}
	private void PlayFootStepSfx() {
		if (!_isPlayigFootStepSfx) {
			_isPlayigFootStepSfx = true;
			_footStepStartTime = Time.time;
			UnitySingleton<AudioManager>.Instance.Play(footStep, 1, false);
		}

		// A footstep plays at most every 0.3 s. Once that time has passed the flag clears, and the
		// next grounded moving frame plays the clip again.
		if ((Time.time - _footStepStartTime) > _footStepSfxRate && _isPlayigFootStepSfx) {
			_isPlayigFootStepSfx = false;
		}
	}
	#endregion

	#region IEnumerator
	IEnumerator ShooutAt() {
		yield return new WaitForSeconds(0.5f);
		// Integer Random.Range excludes the upper bound, so _rate is 1 to 10, and a shout rate of
		// 5 gives a 50% chance.
		int _rate = UnityEngine.Random.Range(1, 11);
		if (_rate <= _enemyDestroyShoutRate) {

			int _clip = UnityEngine.Random.Range(0, enemyDestoyShoutSfx.Length);
			if (enemyDestoyShoutSfx[_clip] != null) {
				UnitySingleton<AudioManager>.Instance.PlayOneShot(enemyDestoyShoutSfx[_clip], 1);
			}
		}
	}
	#endregion

	#region Handle External Events
	private void DisableInput() {
		_sprites.gameObject.SetActive(false);
		_handleInput = false;
		// On death the sprites are hidden and the body gets a small upward force of 2.
		_controller.SetForce(new Vector2(0, 2));
	}

	private void AutomaticInput() {
		_handleInput = false;
		// In TimeLevel levels the player stops. In other levels the player is turned to face right
		// and runs at full speed.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel") {
			_controller.SetHorizontalForce(0);
			return;
		}
		if (!isFacingRight) {
			Flip();
		}
		_controller.SetHorizontalForce(parameters.speed);
	}

	private void LevelDoorEntered(bool isActive) {
		_handleInput = isActive;
		if (!isActive) {
			_controller.SetForce(Vector2.zero);
			return;
		}
	}

	private void SecretFound(bool found) {
		if (found) {
			int _randomSfx = UnityEngine.Random.Range(0, secretFoundSfx.Length);
			if (secretFoundSfx[_randomSfx] != null) {
				UnitySingleton<AudioManager>.Instance.PlayOneShot(secretFoundSfx[_randomSfx], 1);
			}
		}
	}

	private void EnemyDied() {
		// A shout can be attempted at most once every 5 s, however many enemies die.
		if (Time.time - _lastShoutTime > _shoutInterval) {
			_lastShoutTime = Time.time;
			StartCoroutine("ShooutAt");
		}
	}

	private void ActivateControl(bool activate) {
		_handleInput = activate;
	}
	#endregion
}
