/*
 * Chooses the player's sprite animation each frame and offers calls for attacks and jumps.
 * LateUpdate picks Walk, Idle or Fall from the CharacterController2D's grounded state and
 * velocity. It does nothing while the game is over or while an attack flag is set. The attack
 * methods set those flags, and coroutines clear them once the sprite animator moves on to another
 * clip. Death and mushroom-jump notices arrive through static events subscribed in OnEnable.
 */
using System.Collections;
using UnityEngine;

public class PlayerAnimator : MonoBehaviour {
	SpriteAnimator _spriteAnimator;
	CharacterController2D _controller;
	PlayerController _playerController;

	bool _isAttacking;
	bool _isSpellAttacking;
	bool _isFalling;
	bool _isMushroomJumping;

	#region Properties
	public bool isAttacking {
		get {
			return _isAttacking;
		}
	}

	public bool isSpellAttacking {
		get {
			return _isSpellAttacking;
		}
	}

	#endregion

	#region MonoBehaviour callbacks

	void Awake() {
		_spriteAnimator = GetComponent<SpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		_playerController = GetComponent<PlayerController>();
	}

	void OnEnable() {
		GameManager.PlayerIsDead += PlayerIsDead;
		JumpPlatform.OnMushroomJumping += MushroomJump;
	}

	void OnDisable() {
		GameManager.PlayerIsDead -= PlayerIsDead;
		JumpPlatform.OnMushroomJumping -= MushroomJump;
	}

	void LateUpdate() {
		if (UnitySingleton<GameManager>.Instance.isGameOver) {
			return;
		}

		if (isAttacking || isSpellAttacking) {
			return;
		}

		// While _isMushroomJumping is set, this grounded branch cannot replace the Jump clip at
		// the moment of launch. The flag is cleared once the fall begins.
		if (_controller.State.IsGrounded && !_isMushroomJumping) {
			// A dead zone of 0.1 on horizontal velocity stops small drift from starting Walk.
			if (_controller.Velocity.x > 0.1f || _controller.Velocity.x < -0.1f) {
				if (!_spriteAnimator.IsPlaying("Walk")){
					_spriteAnimator.Play("Walk");
				}
			} else {
				_spriteAnimator.Play("Idle", true);
			}
		}

		if (!_controller.State.IsGrounded) {
			// With _isFalling, Fall starts only once per descent. ResetSettings clears the flag on
			// landing, and DoubleJump clears it so the next fall plays Fall again.
			if (_controller.Velocity.y < 0 && !_isFalling) {
				_isFalling = true;
				_isMushroomJumping = false;
				_spriteAnimator.Play("Fall");
			}
		}

		ResetSettings();
	}
	#endregion

	#region public methods
	public void MeleeAttack() {
		if (_spriteAnimator.IsPlaying("MeleeAttack")) {
			return;
		}
		_playerController.PlayMeleeAttackSfx();
		_isAttacking = true;
		_spriteAnimator.Play("MeleeAttack");
		StartCoroutine("MeleeAttackRoutine");
	}

	public void SpellAttack() {
		_isSpellAttacking = true;
		_spriteAnimator.Play("SpellAttack");
		StartCoroutine("SpellAttackRoutine");
	}

	public void Jump() {
		_spriteAnimator.Play("Jump");
	}

	public void Walk(){
		if (!_spriteAnimator.IsPlaying("Walk")) {
			_spriteAnimator.Play("Walk");
		}
	}

	public void DoubleJump() {
		_spriteAnimator.Play("DoubleJump");
		_isFalling = false;
	}

	#endregion

	#region private methods

	IEnumerator MeleeAttackRoutine() {
		SpriteAnimator.Animation anim = _spriteAnimator.currentAnimation;

		// The loop waits until currentAnimation is no longer the clip that was playing at the
		// start, whether that clip ended or another Play call replaced it.
		while (_spriteAnimator.currentAnimation == anim){
			yield return null;
		}
		_isAttacking = false;
	}

	IEnumerator SpellAttackRoutine() {
		SpriteAnimator.Animation anim = _spriteAnimator.currentAnimation;
		
		while (_spriteAnimator.currentAnimation == anim){
			yield return null;
		}
		
		_isSpellAttacking = false;
	}

	void ResetSettings() {
		if (_controller.State.IsGrounded) {
			_isFalling = false;
		}
	}

	private void PlayerIsDead() {
		_spriteAnimator.Play("Dead");
	}

	private void MushroomJump() {
		_isMushroomJumping = true;
		_spriteAnimator.Play("Jump");
	}
	#endregion
}
