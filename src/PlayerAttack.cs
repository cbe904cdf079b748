/*
 * Runs the player's melee and spell attacks. A melee attack samples a box in front of the player
 * three times over 0.1 seconds. Each time it collects EnemiesAndObjects-layer targets not yet hit
 * in that swing and sends each one MsgGetHitByPlayer with the sword's strength. A spell attack
 * uses one mana and spawns the spell prefab moving in the facing direction. Both start cooldown
 * coroutines that control canAttack and canSpellAttack, and both hold horizontal force at zero for
 * a short time while grounded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : MonoBehaviour {
	public static event Action OnPlayerNormalAttack;

	private LayerMask _enemiesAndObjects;
	
	public GameObject _spellAttackObject;

	private CharacterController2D _controller;
	private PlayerAttributes _playerAttributes;
	private PlayerAnimator _playerAnimator;

	private IEnumerator _controllerVelocityRoutine;

	#region Properties
	public bool canAttack { get; private set; }
	public bool canSpellAttack { get; private set; }
	public bool isFacingRight { get; set; }

	private int attackDirection {
		get {
			return isFacingRight ? +1 : -1;
		}
	}

	private Collider2D[] _colliders;
	private List<GameObject> _objects = new List<GameObject>();
	private List<GameObject> _hittedObjects = new List<GameObject>();

	private Vector2 overlapAreaBottomLeftCorner {
		get {
			return new Vector2(transform.position.x, transform.position.y - (_playerAttributes.attackWidth / 2f));
		}
	}

	private Vector2 overlapAreaTopRightCorner {
		get {
			// The box runs from the player's centre out to half the character width plus the sword
			// range, on the facing side, and is attackWidth tall. For example, with x 0,
			// half-width 0.5 and range 1.7 while facing left, it spans x 0 to -2.2. OverlapAreaAll
			// accepts the two opposite corners in either order.
			return new Vector2(transform.position.x + (attackDirection * (_controller.characterSize.x / 2f + _playerAttributes.currentSword.attackRange)), transform.position.y + (_playerAttributes.attackWidth / 2f));
		}
	}
	#endregion

	#region MonoBehavioiur callbacks

	void Awake() {
		// Layers can't be looked up in a field initializer, so the mask is set here.
		_enemiesAndObjects = 1 << LayerMask.NameToLayer("EnemiesAndObjects");
		_controller = GetComponent<CharacterController2D>();
		_playerAttributes = GetComponent<PlayerAttributes>();
		_playerAnimator = GetComponent<PlayerAnimator>();

		canAttack = true;
		canSpellAttack = true;
	}

	void Start() {
	}
	#endregion

	#region public methods

	public void SpellAttack(bool facingRight) {
		if (!canSpellAttack) {
			return;
		}

		// With no mana, the method returns before the animation, the mana use or the cooldown.
		if (UnitySingleton<GameManager>.Instance.manaCount <= 0) {
			return;
		}

		_playerAnimator.SpellAttack();
		UnitySingleton<GameManager>.Instance.UseMana();

		// SpellAttack() reads the facing through attackDirection, so the facing must be stored
		// before it is called.
		isFacingRight = facingRight;
		StopCoroutine("SpellAttackCoolDown");
		StartCoroutine("SpellAttackCoolDown");

		SpellAttack();
		SetPlayerVelocity();
	}
	#endregion

	#region private methods
	private void NormalAttack() {
		StopCoroutine("NormalAttackCoolDown");
		StartCoroutine("NormalAttackCoolDown");

		StopCoroutine("MeleeAttack");
		StartCoroutine("MeleeAttack");
	}
	
	private IEnumerator MeleeAttack() {
		int _hitCount = 3;
		float _totalAttackDuration = 0.1f;
		// Three hits over 0.1 s give an interval of 0.1 / 2 = 0.05 s. The single-hit case is
		// handled separately so the formula never divides by zero.
		float _interval = _hitCount == 1 ? 0 : _totalAttackDuration / (_hitCount - 1);

		_objects.Clear();
		// _hittedObjects lasts for the whole swing, so each target is hit at most once per swing.
		// _objects holds only the targets that are new in one sample.
		_hittedObjects.Clear();
		_colliders = null;

		while (_hitCount > 0) {
			_colliders = Physics2D.OverlapAreaAll(overlapAreaBottomLeftCorner, overlapAreaTopRightCorner, _enemiesAndObjects);
			if (_colliders.Length > 0) {
				for (int i = 0; i < _colliders.Length; i++) {
					// Keeps only colliders whose centre lies on the facing side of the player's
					// back edge. For example, facing right with x 0 and half-width 0.5, any centre
					// with x above -0.5 passes.
					if (isFacingRight && _colliders[i].transform.position.x > (transform.position.x - _controller.characterSize.x / 2f)
					    || !isFacingRight && _colliders[i].transform.position.x < (transform.position.x + _controller.characterSize.x / 2f)) {
						if (!_hittedObjects.Contains(_colliders[i].transform.gameObject)) {
							_hittedObjects.Add(_colliders[i].transform.gameObject);
							_objects.Add(_colliders[i].transform.gameObject);
						}
					}
				}
			}

			if (_objects.Count > 0) {
				StartCoroutine(DoHit(_objects));
			}

			// Only the first of the three samples raises OnPlayerNormalAttack and stops the player
			// sliding.
			if (_hitCount == 3) {
				if (OnPlayerNormalAttack != null) {
					OnPlayerNormalAttack();
				}
				SetPlayerVelocity();
			}

			yield return new WaitForSeconds(_interval);

			_hitCount--;
			_objects.Clear();
			_colliders = null;
		}
	}

	private void SpellAttack() {
		var spell = Instantiate(_spellAttackObject, transform.position, Quaternion.identity) as GameObject;
		spell.GetComponent<RangedAttackObject>().direction = attackDirection;
	}

	private void SetPlayerVelocity() {
		// Stopping the previous routine keeps two countdowns from running at once, and the new
		// routine starts the attackSpeed timer again.
		if (_controllerVelocityRoutine != null) {
			StopCoroutine(_controllerVelocityRoutine);
		}
		_controllerVelocityRoutine = SetControllerVelocity();
		StartCoroutine(_controllerVelocityRoutine);
	}

	private IEnumerator DoHit(List<GameObject> objects) {
		// Targets are copied into a list of this hit's own because _objects is cleared after the
		// wait, before this coroutine goes through them, and another sample's hit may run meanwhile.
		List<GameObject> _hittedObjectsCopy = new List<GameObject>(objects);
		yield return new WaitForEndOfFrame();

		for (int i = 0; i < _hittedObjectsCopy.Count; i++) {
			// A target destroyed during the wait compares as false in Unity and is skipped. The
			// 0.01 s wait after each target spreads the hits over several frames.
			if (_hittedObjectsCopy[i]) {
				_hittedObjectsCopy[i].SendMessage("MsgGetHitByPlayer", _playerAttributes.currentSword.attackStrength, SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(0.01f);
			}
		}	
	}

	private IEnumerator SetControllerVelocity() {
		float _duration = _playerAttributes.currentSword.attackSpeed ;
		// The grounded check is made once, at the start. If the player is in the air, the routine
		// ends at once and momentum is kept.
		if (_controller.State.IsGrounded) {
			while (_duration > 0) {
				_duration -= Time.deltaTime;
				_controller.SetHorizontalForce(0);
				yield return null;
			}	
		}
	}

	private IEnumerator NormalAttackCoolDown() {
		canAttack = false;
		// The melee cooldown equals the sword's attackSpeed. For example, 0.3 s for a Low speed
		// rating.
		yield return new WaitForSeconds(_playerAttributes.currentSword.attackSpeed);
		canAttack = true;
	}
	
	private IEnumerator SpellAttackCoolDown() {
		canSpellAttack = false;
		yield return new WaitForSeconds(_playerAttributes.spellAttackSpeed);
		canSpellAttack = true;
	}

	void UseHitPlanesForDebug() {
		GameObject hitArea = GameObject.CreatePrimitive(PrimitiveType.Cube);
		DebugAttackPlane plane = hitArea.AddComponent<DebugAttackPlane>();
		plane.width = _playerAttributes.attackWidth;
		plane.range = _playerAttributes.currentSword.attackRange;
	}

	void DebugLogListMembers(List<GameObject> list, string text) {
	}

	void SortList() {
	}
	#endregion
}
