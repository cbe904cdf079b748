/*
 * Runs a final boss whose phases follow the phaseOrder array, stepped by a counter that wraps with
 * modulo. After a start-up wait it enters the first listed phase. The ground phase walks toward
 * the player firing four shots, and each hover phase glides to topCenterPoint and fires one
 * pattern. A hover phase then raises OnStartChargeAttack, advances the order and aims a charge at
 * a walk limit point. The charge phase moves along that direction until it reaches floor height,
 * releases two charge objects and advances again. BossManager's final-boss death event spawns the
 * key.
 */
using UnityEngine;
using System.Collections;

public class Boss_3 : MonoBehaviour {
	/// <summary>
	/// Raised from ChargeAttackAnim when a hover attack ends; the null check covers the case with
	/// no subscribers.
	/// </summary>
	public static event System.Action OnStartChargeAttack;
	public enum Phase{
		Start,
		PhaseChargeAttack,
		PhaseGound,	
		Phase2,
		Phase3,
		Phase4,
		Dead,
	}

	public Phase phase;
	/// <summary>
	/// Must hold at least one entry, because phaseOrderInt takes the counter modulo its length.
	/// </summary>
	public Phase[] phaseOrder;

	public Transform[] walkLimitPoints;

	public Transform rotatingSphereRoot;
	public Transform[] spheresSubRoot;

	public Transform phase_1_AttackPoint;
	public GameObject phase1_Projectile;
	public Transform topCenterPoint;
	public GameObject phase_2_Prjectile;
	public Transform chargePoint, phaseChargeAttackPoint;
	public GameObject chargeObject_LtoR, chargeObject_RToL;
	public Transform[] phase_3_Points;
	public Transform[] phase_4_Points;
	public GameObject phase4_projectile_LtoR, phase4_projectile_RtoL;
	public GameObject key;
	public GameObject trailFX;

	private float _minYPoint;
	private Transform _player, _transform;
	private BoxCollider2D _collider;
	private SpriteAnimator _spriteAnimator;
	private Transform _sprites;
	private Vector3 _moveVector;

	private float _gravity = 35f;

	private float _groundPoint = -20f;
	private float _freezeDurationOnStart = 1.25f;
	private float _extraTime = 3f;
	private float _phaseChargeSpeed = 17f;

	private int _phaseOrder;
	/// <summary>
	/// Set to +1 while the player is right of the boss and -1 otherwise.
	/// </summary>
	private int _direction = -1;
	private float _phaseGroundSpeed = 1f;
	private float _phaseGroundAttackRate = 2f, _phaseGroundAttackInterval = 0.25f;
	/// <summary>
	/// Shots start while the count is at most this, so the ground phase fires four shots (counts 0
	/// to 3) before it leaves.
	/// </summary>
	private int _phaseGroundAttackLimit = 3;
	private float _speed;
	private Vector3 _vel;
	private bool _phaseCanAttack, _phaseGroundCanAttack;
	private Vector3 _chargePoint;
	private bool _hasAttacked;
	private int _phaseGroundAttackCount;
	private RangedAttackObject _rangedAttackScript;

	/// <summary>
	/// Also writes _speed: 1 in the ground phase, 17 in the charge phase and 0 otherwise.
	/// </summary>
	public float speed{
		get{ 
			switch (phase){
			case Phase.PhaseGound:
				_speed = _phaseGroundSpeed;
				break;
			case Phase.PhaseChargeAttack:
				_speed = _phaseChargeSpeed;
				break;
			default:
				_speed = 0f;
				break;
			}
			return _speed;
		}
	}

	/// <summary>
	/// Wraps the ever-growing counter; for example, 3 entries and a counter of 7 give index 1.
	/// </summary>
	public int phaseOrderInt{
		get{ 
			return _phaseOrder % phaseOrder.Length;
		}
	}

	/// <summary>
	/// 1.25 s once the save flag is set, 4.25 s before that.
	/// </summary>
	public float _startUpWaitTime{
		get{ 
			return (SaveData.GetBool("HasPlayedFinalBossLevel", false)) ? _freezeDurationOnStart : _freezeDurationOnStart + _extraTime;
		}
	}

	void Awake(){
		_player = UnitySingleton<GameManager>.Instance.player;
		_transform = transform;
		_collider = GetComponent<BoxCollider2D> ();
		_spriteAnimator = GetComponent<SpriteAnimator> ();
		_sprites = transform.FindChild ("_Sprites");
		_minYPoint = _groundPoint + _collider.size.y * 0.5f;
		phase = Phase.Start;
		_phaseGroundCanAttack = true;
		_phaseCanAttack = false;
		// The trail is placed 0.5 units behind on z and parented, so it follows the boss.
		GameObject _trailFX = Instantiate (trailFX, transform.position + new Vector3 (0f, 0f, 0.5f), Quaternion.identity) as GameObject;
        _trailFX.transform.parent = transform;
    }

	void OnEnable(){
        BossManager.OnFinalBossIsDead += BossIsDead;
    }

	void OnDisable(){
        BossManager.OnFinalBossIsDead -= BossIsDead;
    }

	void Start(){
		StartCoroutine ("PhaseStart");
	}

	void Update(){
		switch (phase) {
		case Phase.PhaseGound:
			PhaseGound ();
			break;
		case Phase.Phase2:
			Phase2 ();
			break;
		case Phase.PhaseChargeAttack:
			PhaseChargeAttack ();
			break;
		case Phase.Phase3:
			Phase3 ();
			break;
		case Phase.Phase4:
			Phase4 ();
			break;
		}

	}

	IEnumerator PhaseStart(){
		_spriteAnimator.Play ("GroundPhase", true);
		yield return new WaitForSeconds (_startUpWaitTime);
		phase = phaseOrder [phaseOrderInt];
		_phaseOrder++;
    }

	/// <summary>
	/// Moves along the unit direction from SetChargeTarget at 17 units/s with no gravity, until y
	/// drops below _minYPoint.
	/// </summary>
	void PhaseChargeAttack(){	
		_transform.Translate (_moveVector * Time.deltaTime * speed);
		if (_transform.position.y < _minYPoint) {
			_moveVector = Vector3.zero;
			_transform.position = new Vector3 (_transform.position.x, _minYPoint, _transform.position.z);
			// _hasAttacked keeps the landed frames that follow from starting the coroutine again
			// during its 2 s wait.
			if (!_hasAttacked) {
				StartCoroutine ("AttackElectricProjectiles");
			}
		}
	}

	IEnumerator AttackElectricProjectiles(){
		_hasAttacked = true;
		Instantiate (chargeObject_LtoR, phaseChargeAttackPoint.position, Quaternion.identity);
		Instantiate (chargeObject_RToL, phaseChargeAttackPoint.position, Quaternion.identity);
		yield return new WaitForSeconds (2f);
		phase = phaseOrder [phaseOrderInt];
		_phaseOrder++;
		_hasAttacked = false;
	}

	void PhaseGound(){
		_direction = (_player.transform.position.x > _transform.position.x) ? 1 : -1;
		_moveVector.x = _direction * speed;
        // Normalizing each frame keeps the gravity subtracted from y from building up across
        // frames.
        _moveVector = _moveVector.normalized;
		_moveVector.y -= _gravity * Time.deltaTime;
		_transform.Translate (_moveVector * Time.deltaTime * speed);
		if (_transform.position.y < _minYPoint) {
			_transform.position = new Vector3 (_transform.position.x, _minYPoint, _transform.position.z);
		}
		// walkLimitPoints[0] is the left bound and [1] the right.
		if (_transform.position.x > walkLimitPoints [1].position.x) {
			_transform.position = new Vector3 (walkLimitPoints [1].position.x, _transform.position.y, _transform.position.z);
		} else if (_transform.position.x < walkLimitPoints [0].position.x) {
			_transform.position = new Vector3 (walkLimitPoints [0].position.x, _transform.position.y, _transform.position.z);
		}
		if (_phaseGroundAttackCount <= _phaseGroundAttackLimit) {
			if (_phaseGroundCanAttack) {
				_phaseGroundCanAttack = false;
				StartCoroutine ("PhaseGroundAttack");
			}	
		} else {		
			_spriteAnimator.Play ("HoverTranstitionForward", false);
			StartCoroutine ("EnablePhaseAttack");
			NextPhase ();
			_phaseGroundAttackCount = 0;
		}
		if (!_spriteAnimator.IsPlaying ("GroundPhase") && !_spriteAnimator.IsPlaying ("HoverTranstitionForward")) {
			_spriteAnimator.Play ("GroundPhase", true);
		}
		// Sets world rotation; facing right uses a 180-degree yaw.
		_sprites.rotation = (_direction == 1) ? Quaternion.Euler (0f, 180f, 0f) : Quaternion.Euler (0f, 0f, 0f);
	}

	IEnumerator PhaseGroundAttack(){
		// The count rises before the first yield, so PhaseGound sees it in the same frame. The
		// cooldown runs in parallel and re-enables shooting after 2 s.
		_phaseGroundAttackCount++;
		StartCoroutine ("PhaseGroundAttackCooldown");
		for (int i = 0; i < 1; i++) {
            GameObject _projectile = Instantiate (phase1_Projectile, phase_1_AttackPoint.position, Quaternion.identity) as GameObject;
            _rangedAttackScript = _projectile.GetComponent<RangedAttackObject> ();
            // Flips the projectile's horizontal force by the facing, so shots go toward the
            // player.
            _rangedAttackScript.initialForceX *= -_direction;
            yield return new WaitForSeconds(_phaseGroundAttackInterval);
		}
	}

	IEnumerator PhaseGroundAttackCooldown(){
		yield return new WaitForSeconds (_phaseGroundAttackRate);
		_phaseGroundCanAttack = true;
	}

	void Phase2(){
        MoveToHoverPosition ();
		if (_phaseCanAttack) {
			StartCoroutine ("Phase_2_Attack");
		}
		if (!_spriteAnimator.IsPlaying ("HoverTranstitionForward")) {
			_spriteAnimator.Play ("Hover", true);
		}
	}

	/// <summary>
	/// Runs four rounds, 0.6 s apart. Each round spawns one projectile per sphere, aimed one unit
	/// along that sphere's up. The root turns 17.5 degrees between rounds (70 in all), so each
	/// round fans out differently. The prefab must carry Boss_1_Phase_1_Projectile.
	/// </summary>
	IEnumerator Phase_2_Attack(){
		_phaseCanAttack = false;
		for (int count = 0; count < 4; count++) {
			for (int i = 0; i < spheresSubRoot.Length; i++) {
				GameObject _projectile = Instantiate (phase_2_Prjectile, spheresSubRoot [i].position, Quaternion.identity) as GameObject;
				Boss_1_Phase_1_Projectile _phase2ProjectileScript = _projectile.GetComponent<Boss_1_Phase_1_Projectile> ();
				_phase2ProjectileScript.targetPosition = spheresSubRoot [i].position + spheresSubRoot [i].up;
			}
			rotatingSphereRoot.localEulerAngles += new Vector3 (0f, 0f, 17.5f);
			yield return new WaitForSeconds (0.6f);
              
        }
        yield return new WaitForSeconds (1f);
        ChargeAttackAnim ();
		NextPhase ();
		// The charge direction is taken from the boss's hover position at this moment.
		SetChargeTarget ();
	}

	void Phase3(){
		MoveToHoverPosition ();
		if (_phaseCanAttack) {
			StartCoroutine ("Phase_3_Attack");
		}
		if (!_spriteAnimator.IsPlaying ("HoverTranstitionForward")) {
			_spriteAnimator.Play ("Hover", true);
		}
	}

	/// <summary>
	/// For each point: flash, wait 0.3 s, then fire two shots aimed one unit down and one unit to
	/// the left and right, then wait 0.25 s.
	/// </summary>
	IEnumerator Phase_3_Attack(){
		_phaseCanAttack = false;
		for (int i = 0; i < phase_3_Points.Length; i++) {
			phase_3_Points [i].gameObject.SendMessage ("MsgOnFlashSprite", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (0.3f);
			for (int count = 0; count < 2; count++) {
				GameObject _projectile = Instantiate (phase_2_Prjectile, phase_3_Points [i].position, Quaternion.identity) as GameObject;
				Boss_1_Phase_1_Projectile _phase2ProjectileScript = _projectile.GetComponent<Boss_1_Phase_1_Projectile> ();
				if (count == 0) {
					_phase2ProjectileScript.targetPosition = phase_3_Points [i].position - new Vector3 (1f, 1f, 0f);
				} else {
					_phase2ProjectileScript.targetPosition = phase_3_Points [i].position - new Vector3 (-1f, 1f, 0f);
				}
			}
			yield return new WaitForSeconds (0.25f);
		}
		yield return new WaitForSeconds (1f);
		ChargeAttackAnim ();
		NextPhase ();
		SetChargeTarget ();
	}

	void Phase4(){
		MoveToHoverPosition ();
		if (_phaseCanAttack) {
			StartCoroutine ("Phase_4_Attack");
		}
		if (!_spriteAnimator.IsPlaying ("HoverTranstitionForward")) {
			_spriteAnimator.Play ("Hover", true);
		}
	}

	/// <summary>
	/// Flashes points 0 and 1 0.3 s apart, fires both projectiles together, waits 3 s, then begins
	/// the charge and the optional alliance aid.
	/// </summary>
	IEnumerator Phase_4_Attack(){
		_phaseCanAttack = false;
		for (int i = 0; i < 2; i++) {
			phase_4_Points [i].gameObject.SendMessage ("MsgOnFlashSprite", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (0.3f);
		}
		Instantiate (phase4_projectile_LtoR, phase_4_Points [1].position, Quaternion.identity);
		Instantiate (phase4_projectile_RtoL, phase_4_Points [0].position, Quaternion.identity);
		yield return new WaitForSeconds (3f);
		ChargeAttackAnim ();
		NextPhase ();
		SetChargeTarget ();
		if (UnitySingleton<CardManager>.Instance.hasAidFromAllianceCard) {
			UnitySingleton<CardManager>.Instance.AidFromAlliance ();
		}
	}

	void MoveToHoverPosition(){
		// _vel carries SmoothDamp's velocity between frames, so it must persist as a field; 0.5 s
		// is the smoothing time.
		_transform.position = Vector3.SmoothDamp (_transform.position, topCenterPoint.position, ref _vel, 0.5f);
	}

	IEnumerator EnablePhaseAttack(){
		yield return new WaitForSeconds (2f);
		_phaseCanAttack = true;
	}

	void ChargeAttackAnim(){
        _spriteAnimator.Play ("HoverTranstitionBackward", false);
		if (OnStartChargeAttack != null) {
			OnStartChargeAttack ();
		}
	}

	void NextPhase(){
		// Uses the counter's current value, then advances it.
		phase = phaseOrder [phaseOrderInt];
		_phaseOrder++;
	}

	void SetChargeTarget(){
		// A player at x 15 or more sends the charge toward walkLimitPoints[0], otherwise toward
		// [1]. The vector is a unit direction that PhaseChargeAttack scales by 17.
		Vector3 _pos = (_player.transform.position.x >= 15f) ? walkLimitPoints [0].position : walkLimitPoints [1].position;
		_moveVector = (_pos - _transform.position).normalized;
	}

	void BossIsDead(){
		Instantiate (key, _transform.position, Quaternion.identity);
	}
}
