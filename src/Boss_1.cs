/*
 * Runs a boss as a per-frame state machine: it glides from Start to idlePoint, then alternates
 * Phase1, where it hovers over the player firing timed shots, with Phase2, where it sweeps between
 * leftPoint and rightPoint dropping projectiles from fixed points, and Idle, where it returns to
 * idlePoint before Phase1 resumes. The phase picks both the routine Update runs and the movement
 * speed, coroutines show a pre-attack sprite before Phase1 shots, and Dead halts it all.
 */
using UnityEngine;
using System.Collections;

public class Boss_1 : MonoBehaviour
{
	public enum Phase{
		Start,
		Idle,
		Phase1,
		Phase2,
		Dead
	}

	public Phase phase;

	public Transform attackPoint;
	public Transform idlePoint;
	public Transform rightPoint;
	public Transform leftPoint;
	
	public GameObject phase1Projectile;
	public GameObject phase2Projectile;

	public GameObject phase1PreAttackObject;
	public Transform[] phase2_attackPoint_G1;

	private Transform       _transform;
	private Transform       _player;
	private float           _speed;           
	private Vector3 	    _vel;
	private Vector3 		_targetPos;
	
	private Vector3         _moveDirection = Vector3.zero;            

	private float		   _startSpeed = 1.5f;
	private float          _idleSpeed = 1.75f;
	private float		   _phase1Speed = 1.0f;
	private float		   _phase2Speed = 9.0f;
	private float		   _phase1_lastAttackTime;
	private float		   _phase1_attackRate = 1.75f;
	private int			   _phase1_attackCount;
	private int 		   _phase2_attackCount;
	private int			   _phase1_attackLimit= 4; 
	private int			   _phse2_attackLimit= 2;
	private bool		   _phase2_canAttack;
	
	private Transform	   _phase2_targetTransform;
	private bool[] 		   _hasShootedLeftToRight;	
	private bool[] 		   _hasShootedRightToLeft;
	public int 			   phase2_Direction = 1;

	private Boss_1_AnimationController _animatorController;
	
	private SpriteAnimator _phase_1_PreAttackAnimator;
	private SpriteRenderer _phase_1_PreAttackRenderer;
	
	
	/// <summary>
	/// Speed follows the phase, e.g. 1.5 in Start, 9 in Phase2 and 0 for Dead; the arrival checks
	/// compare distance to speed × deltaTime, so at 60 fps a Phase2 endpoint counts as reached
	/// within 0.15 units.
	/// </summary>
	public float speed {
		get {
			switch (phase){
			case Phase.Start:
				_speed = _startSpeed;
				break;
			case Phase.Idle:
				_speed = _idleSpeed;
				break;
			case Phase.Phase1:
				_speed = _phase1Speed;
				break;
			case Phase.Phase2:
				_speed = _phase2Speed;
				break;
			default:
				_speed = 0;
				break;
			}
			return _speed;
		}
	}

	
	private void Awake() {
		_transform = transform;
		_player = UnitySingleton<GameManager>.Instance.player;
		_animatorController = GetComponent<Boss_1_AnimationController> ();
		
		_phase_1_PreAttackAnimator = phase1PreAttackObject.GetComponent<SpriteAnimator> ();
		_phase_1_PreAttackRenderer = phase1PreAttackObject.GetComponent<SpriteRenderer> ();
		
		phase = Phase.Start;
		
		// One flag per attack point and sweep direction, so each point fires once per direction
		// until the flags are cleared on the way back to Idle.
		_hasShootedLeftToRight = new bool[phase2_attackPoint_G1.Length];
		for (int i=0; i< _hasShootedLeftToRight.Length; i++){
			_hasShootedLeftToRight[i] = false;
		}
		
		_hasShootedRightToLeft = new bool[phase2_attackPoint_G1.Length];
		for (int i=0; i< _hasShootedRightToLeft.Length; i++){
			_hasShootedRightToLeft[i] = false;
		}
		
		StartCoroutine (WaitAndStartPreAttackObjectAnimation (2f));
		
	}
	
	void Update () {
		
		if (phase == Phase.Dead)
			return;
		
		switch (phase) {
		case Phase.Start:
			StartPhase();
			break;
		case Phase.Idle:
			Idle();
			break;
		case Phase.Phase1:
			Phase1();
			break;
		case Phase.Phase2:
			Phase2();
			break;
		}
	}

	private void StartPhase(){
		if (Vector3.Distance(_transform.position, idlePoint.position) <= speed * Time.deltaTime && phase == Phase.Start) {
			phase = Phase.Phase1;
		}
		else{
			_moveDirection = (idlePoint.position - _transform.position).normalized;
			_transform.Translate (_moveDirection * Time.deltaTime * speed);
			
			_animatorController.PlayStart();
		}
	}

	private void Idle(){
		if (Vector3.Distance(_transform.position, idlePoint.position) <= speed * Time.deltaTime && phase == Phase.Idle) {
			phase = Phase.Phase1;
		}
		else{
			_moveDirection = (idlePoint.position - _transform.position).normalized;
			_transform.Translate (_moveDirection * Time.deltaTime * speed);
			
			_animatorController.PlayRest();
		}
	}
	
	private void Phase1(){
		// The count passes the limit of 4 after the fifth shot; the boss then heads for whichever
		// side point is nearer, hides the pre-attack sprite and enters Phase2.
		if (_phase1_attackCount > _phase1_attackLimit) {
			
			if (Vector3.Distance(_transform.position, rightPoint.position) > Vector3.Distance(_transform.position, leftPoint.position)){
				_phase2_targetTransform = leftPoint;
				phase2_Direction = -1;
			}
			else{
				_phase2_targetTransform = rightPoint;
				phase2_Direction = 1;
			}

			phase = Phase.Phase2;
			_phase1_attackCount = 0;
			
			_phase_1_PreAttackAnimator.Stop();
			_phase_1_PreAttackRenderer.enabled = false;
			
		} else {
			AttackPhase1();
			
			// x and z follow the player while y bobs 2 units around idlePoint's height, one cycle
			// about every 2.1 s; SmoothDamp with 1.5 s smoothing makes the boss lag behind that
			// target.
			_targetPos = new Vector3(_player.position.x, (idlePoint.position.y + (Mathf.Sin(Time.time * 3)* 2)), _player.position.z);
			Vector3 newPos = Vector3.SmoothDamp(_transform.position, _targetPos, ref _vel, 1.5f);
			_transform.position = newPos;
		
		}
	}
	
	private void Phase2() {
		// A turn happens when the boss is within one step of the endpoint for its current
		// direction. The first arrival only enables shooting, so entering at, say, leftPoint gives
		// count 1, a sweep right gives 2 and a sweep left 3, after which the next frame leaves for
		// Idle.
		if ((Vector3.Distance(rightPoint.position, _transform.position) < speed * Time.deltaTime  && phase2_Direction == 1 && _phase2_attackCount <= _phse2_attackLimit)||
		    (Vector3.Distance(leftPoint.position , _transform.position) < speed * Time.deltaTime  && phase2_Direction == -1 &&  _phase2_attackCount <= _phse2_attackLimit)) {

			_phase2_attackCount++;
			_phase2_targetTransform = phase2_Direction == 1 ? leftPoint : rightPoint;
			phase2_Direction *= -1;
			if (!_phase2_canAttack)
				_phase2_canAttack = true;
				
			_animatorController.PlayPhase2();
		}
		else if (_phase2_attackCount == _phse2_attackLimit+1){
			phase = Phase.Idle;
			_phase2_canAttack = false;
			_phase2_attackCount = 0;
			
			StartCoroutine(WaitAndStartPreAttackObjectAnimation(3.15f));
			for (int i=0;i< _hasShootedLeftToRight.Length; i++){
				_hasShootedLeftToRight[i] = false;
				_hasShootedRightToLeft[i] = false;
			}

			if (UnitySingleton<CardManager>.Instance.hasAidFromAllianceCard) {
				UnitySingleton<CardManager>.Instance.AidFromAlliance();
			}
		}
		
		AttackPhase2 ();
		
		_moveDirection = (_phase2_targetTransform.position - _transform.position).normalized;
		_transform.Translate (_moveDirection * Time.deltaTime * speed);
	}
	
	private void AttackPhase1() {	

		// Fires at most once every 1.75 s; as the last-attack time starts at zero, the first shot
		// can come once 1.75 s of game time have passed.
		if (Time.time - _phase1_lastAttackTime > _phase1_attackRate) {
			_phase1_lastAttackTime = Time.time;
			_phase1_attackCount ++;
			InstantiatePhaseProjectile(phase1Projectile, attackPoint.position);
			
			_phase_1_PreAttackRenderer.enabled = false;
			
			// The pre-attack sprite is hidden at each shot and shown one second later, except
			// after the shot that pushes the count over the limit.
			if (_phase1_attackCount <= _phase1_attackLimit){
				StopCoroutine("AnimatePreAttackObject");
				StartCoroutine ("AnimatePreAttackObject");
			}
			
		}
	}
	
	private void AttackPhase2() {
		if (!_phase2_canAttack)
			return;
		
		if (_phase2_targetTransform == leftPoint) {
			for (int i = 0; i < phase2_attackPoint_G1.Length; i++){
				// On the leftward sweep a point fires once the boss has passed to its left;
				// indices 11, 12 and the last are excluded on this pass.
				if (i != 11 && i != 12 && i != phase2_attackPoint_G1.Length - 1) {
					if (_transform.position.x < phase2_attackPoint_G1[i].transform.position.x && !_hasShootedLeftToRight[i]) {
						_hasShootedLeftToRight[i] = true;
						InstantiatePhaseProjectile (phase2Projectile, phase2_attackPoint_G1[i].position);
					}
				}	
			}
		}
		else if (_phase2_targetTransform == rightPoint) {
			// The rightward sweep walks indices from last down to 1, skipping 4 and 5, and fires
			// once the boss is to a point's right.
			for (int i = phase2_attackPoint_G1.Length - 1 ; i > 0; i--){
				if (i != 4 && i != 5) {
					if (_transform.position.x > phase2_attackPoint_G1[i].transform.position.x && !_hasShootedRightToLeft[i]) {
						_hasShootedRightToLeft[i] = true;
						InstantiatePhaseProjectile (phase2Projectile, phase2_attackPoint_G1[i].position);
					}
				}
			}
		}
	}
	
	private void InstantiatePhaseProjectile(GameObject projectile, Vector3 instantiatePosition) {
		Instantiate (projectile, instantiatePosition, Quaternion.identity);
	}
	
	private IEnumerator WaitAndStartPreAttackObjectAnimation(float waitTime){
		yield return new WaitForSeconds (waitTime);
		StartCoroutine("AnimatePreAttackObject");
	}
	
	private IEnumerator AnimatePreAttackObject(){
		yield return new WaitForSeconds (1.0f);
		_phase_1_PreAttackRenderer.enabled = true;
		_phase_1_PreAttackAnimator.Stop ();
		_phase_1_PreAttackAnimator.Play ("Idle", false, 0);
	}
	
	
	/// <summary>
	/// Stops every phase routine run from Update; coroutines already started can still toggle the
	/// pre-attack sprite.
	/// </summary>
	private void MsgOnHealthIsZero() {
		phase = Phase.Dead;
	}
}
