/*
 * Runs a repeating attack cycle for an enemy while it is activated. A per-frame coroutine starts a
 * new cycle whenever the previous one has ended and the player is in range. A cycle goes through
 * idle, pre-attack, one or more strikes and post-attack. Each phase can wait and can send a
 * SendMessage hook, and enemyAttackState is updated as it goes. Subclasses supply IsPlayerInRange
 * and the On* overrides. A freeze message cancels the running cycle, and unfreezing re-arms it.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : MonoBehaviour 
{
	public LayerMask	playerMask;
	public float attackRange = 2.0f;		//attack range
	public float attackRate = 2.0f;		//attack rate
	public int multipleAttackCount = 3;
	public float timeBetweenMultipleAttack = 0.2f;

	public float preAttackDuration = 0.5f;	
	public float postAttackDuration = 2.0f;	
	
	public EnemyAttackState enemyAttackState;
	public EnemySeekType eneySeekType;
	
	public bool attackOnActivate;
	public bool sendAttackMessage;
	public bool doMultipleAttack;
	
	public bool waitOnIdle;
	public float idleDuration;	
	public bool sendIdleMessage;
	
	public bool waitOnPreAttack;	
	public bool sendPreAttackMessage;
	
	public bool waitOnPostAttack;	
	public bool sendPostAttackMessage;
	
	public bool sendEndOfAttackMessage;
	
	bool _canAttackToPlayer = true;	

	public bool _isEnemyDead
	{
		get;
		private set;
	}
	
	public  bool isActive
	{ 
		get; 
		private set; 
	}
	
	public static event System.Action OnHitToPlayer;
	
	public int attackNumber
	{
		get; 
		private set;
	}

	[HideInInspector] 
	public float maxVerticalRayDistance = 1.5f;
	
	public bool frozen
	{
		get;
		private set;
	}
	
	virtual public void Awake()
	{
		enemyAttackState = EnemyAttackState.Seek;
		// Without the pre-attack wait, its duration is forced to 0.
		if(!waitOnPreAttack)
		{
			preAttackDuration = 0;
		}
		
		frozen = false;
	}
	
	/// <summary>
	/// The event is static, so one subscription hears hits from every enemy.
	/// </summary>
	public void RiseEvent()
	{
		if(OnHitToPlayer != null)
		{
			OnHitToPlayer();
		}
	}

	virtual public void OnActivate(bool activate){}
	
	/// <summary>
	/// The base always answers false. Unless a subclass overrides this, only attackOnActivate lets
	/// attacks start.
	/// </summary>
	virtual public bool IsPlayerInRange(){ return false;}

	virtual public void OnIdle()
	{
		if(sendIdleMessage)
		{
			SendMessage("MsgEnemyOnIdle", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	virtual public void OnPreAttack () 
	{
		if(sendPreAttackMessage)
		{
			SendMessage("MsgEnemyOnPreAttack", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	virtual public void OnAttack()
	{
		if(sendAttackMessage)
		{
			SendMessage("MsgEnemyOnAttack", SendMessageOptions.DontRequireReceiver);
		}
	}

	virtual public void OnPostAttack()
	{
		if(sendPostAttackMessage)
		{
			SendMessage("MsgEnemyOnPostAttack", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	virtual public void OnEndOfAttack()
	{
		if(sendEndOfAttackMessage)
		{
			SendMessage("MsgEnemyOnEndOfAttack", SendMessageOptions.DontRequireReceiver);
		}
	}

	virtual public void OnFrozen(bool frozen)
	{
		
	}

	IEnumerator UpdateAttack()
	{
		while(true)
		{
			// The flag is false for a whole cycle, so only one Attack coroutine runs at a time.
			if(_canAttackToPlayer)
			{
				if(!frozen)
				{
					AttackToPlayer();
				}
			}
			yield return null;
		}
	}

	void AttackToPlayer()
	{
		if(UnitySingleton<GameManager>.Instance.isGameOver)
		{
			return;
		}
		
		//attack first time
		if(!attackOnActivate)				
		{	
			// With attackOnActivate, the range check is skipped and a new cycle starts as soon as
			// the last one ends.
			if(!IsPlayerInRange())
				return;
		}
		
		StartCoroutine("Attack");
	}
	
	IEnumerator Attack()
	{
		_canAttackToPlayer = false;

		OnIdle();
		if(waitOnIdle)
		{
			enemyAttackState = EnemyAttackState.Seek;
			yield return new WaitForSeconds(idleDuration);
		}
		
		OnPreAttack();		
		
		if(waitOnPreAttack)
		{
			enemyAttackState = EnemyAttackState.PreAttack;
			yield return new WaitForSeconds(preAttackDuration);
		}

		// The cooldown starts with the first strike, so repeated strikes overlap it. Three strikes
		// 0.2 s apart take 0.6 s of a 2 s attackRate.
		StartCoroutine("CountDownTimer");
		
		// attackNumber counts up after each wait, so after 3 strikes it reads 4.
		attackNumber = 1;
		if(doMultipleAttack && multipleAttackCount >= 1)
		{
			for(int i = 0; i < multipleAttackCount; i++)
			{
				OnAttack();
				enemyAttackState = EnemyAttackState.Attack;

				yield return new WaitForSeconds(timeBetweenMultipleAttack);
				
				attackNumber++;
			}
		}
		else
		{
			// Only the single-strike path checks for a dead enemy.
			if(!_isEnemyDead)
			{
				OnAttack();
				enemyAttackState = EnemyAttackState.Attack;
			}
		}
	}	
	
	IEnumerator CountDownTimer()
	{
        // With the defaults and both waits on, a new cycle can begin 0.5 + 2 + 2 = 4.5 s after the
        // pre-attack phase starts, plus any idle time.
        yield return new WaitForSeconds(attackRate);		
		
		OnPostAttack();
		enemyAttackState = EnemyAttackState.PostAttack;

		if(waitOnPostAttack)
		{
			yield return new WaitForSeconds(postAttackDuration);
		}
		
		OnEndOfAttack();
		
		_canAttackToPlayer = true;
		enemyAttackState = EnemyAttackState.Seek;
	}
	
	void UseHitPlanesForDebug()
	{
		if(eneySeekType == EnemySeekType.Linear)
		{
			CreateLinearObject();
		}
		else if(eneySeekType == EnemySeekType.Circular)
		{
			CreateCircularObjects();
		}
	}
	
	public void CreateLinearObject()
	{
		GameObject quad0 = GameObject.CreatePrimitive(PrimitiveType.Quad);
		VisualizeLinearAttack visualizer = quad0.AddComponent<VisualizeLinearAttack>();
		visualizer.range = attackRange;
		visualizer.parentTransform = transform;
		visualizer.width = maxVerticalRayDistance;
	}
	
	public void CreateCircularObjects()
	{
		GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		VisualizeCircularAttack visualizer = sphere.AddComponent<VisualizeCircularAttack>();
		visualizer.range = attackRange;
		visualizer.parentTransform = transform;
		// A unit sphere scaled to twice the range makes a disc whose radius equals attackRange.
		visualizer.transform.localScale = new Vector3(attackRange * 2, attackRange * 2, 0);
	}
	
	virtual public void MsgActivate(bool activate)
	{
		// Overrides run before isActive changes, so they still see the previous value.
		OnActivate(activate);
		
		isActive = activate;
		
		if(isActive)
		{
			StartCoroutine("UpdateAttack");
		}
		else
		{
			StopCoroutine("UpdateAttack");
		}
	}
	
	void MsgEnemyIsDead()
	{
		_isEnemyDead = true;
	}
	
	void MsgFreeze(bool wasFrozen)
	{
		OnFrozen(wasFrozen);
		
		frozen = wasFrozen;
		
		// Stopping both coroutines leaves _canAttackToPlayer false, so no cycle starts until
		// unfreezing sets it back to true.
		if(frozen)
		{
			StopCoroutine("CountDownTimer");
			StopCoroutine("Attack");
		}
		else
		{
			_canAttackToPlayer = true;
			enemyAttackState = EnemyAttackState.Seek;
		}
	}
}
