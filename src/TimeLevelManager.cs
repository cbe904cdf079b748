using UnityEngine;
using System.Collections;

public class TimeLevelManager : UnitySingleton<TimeLevelManager>
{
	public static event System.Action OnDecreaseEnemyCount;
	public static event System.Action OnTimeOut;

	private float _startTime;
	private float _defaultTime;
	private bool _hasExtraTime;
	private int _totalEnemyCount = 30;
	private float _maxTime = 75f;
	private float _pitch = 1.0f;
	private bool[] _achievedStopWatch = new bool[3];
	private bool[] _savedAchievedStopWatch = new bool[3];
	private int[] _achievementReward = new int[]{50, 100, 150}; // Achievement reward (gold)

	public int totalEnemyCount
	{
		get{ return _totalEnemyCount;}
	}

	public float extraTime
	{
		get{ return _hasExtraTime? 5 : 0;}
	}

	public float timeCounter
	{
		get
		{
			// Frozen at _defaultTime before start and after the level ends; while running, capped
			// at _maxTime so a late check never reads beyond 75.
			return (UnitySingleton<GameManager>.Instance.gameHasStarted && !UnitySingleton<GameManager>.Instance.isLevelDone) ? Mathf.Min(Time.time - _startTime - extraTime, _maxTime) : _defaultTime;
		}
	}

	public float currentTime
	{
		get{ return _defaultTime;}
	}

	public float bestTime
	{
		get{ return SaveData.GetFloat(UnitySingleton<GameManager>.Instance.levelName + "_BestTime", 0f);}
	}

	public bool[] savedAchievedStopWatch
	{
		get{ return _savedAchievedStopWatch;}
	}

	public bool[] achievedStopWatch
	{
		get{ return _achievedStopWatch;}
	}

	public bool timeOut
	{
		get;
		private set;
	}

	public float pitch
	{
		get{ return _pitch;}
		set{_pitch = value;}
	}

	void Awake()
	{
		ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

		timeOut = false;
		InvokeRepeating("CheckTime", 1, 1);

		// Extra feature for challenge levels: extra time (5s)
		_hasExtraTime = SaveData.GetBool("ExtraTimeOnChallengeLevels", false);
		// Starting negative gives the player the bonus seconds before the clock reaches zero, e.g.
		// -5 with extra time.
		_defaultTime = _hasExtraTime? -extraTime : 0;

		// Check if the player have reached the 3 stars
		for(int i = 0; i < 3; i++)
		{
			_savedAchievedStopWatch[i] = SaveData.GetBool(UnitySingleton<GameManager>.Instance.levelName + "Achieved_" + i.ToString() + "_StopwatchCount", false);
		}
	}

	void OnEnable()
	{
		TimeLevelEnemyHealth.OnDestroyTimeLevelEnemy += DecreaseTotalEnemyCount;
		GameManager.OnGameHasStarted += GameHasStarted;
	}
	
	void OnDisable()
	{
		TimeLevelEnemyHealth.OnDestroyTimeLevelEnemy -= DecreaseTotalEnemyCount;
		GameManager.OnGameHasStarted -= GameHasStarted;
	}

	void EndOfLevel()
	{
		// Update best time score.
		if(bestTime == 0 || _defaultTime < bestTime)
		{
			SaveData.SetFloat(UnitySingleton<GameManager>.Instance.levelName + "_BestTime", _defaultTime, false);
		}

		// If the level has been completed in less than 70s and not already saved, collect the gold bonus.
		if(_defaultTime <= 70 && !savedAchievedStopWatch[0])
		{
			// Save locally and remotely
			_achievedStopWatch[0] = true;
			_savedAchievedStopWatch[0] = true;
			SaveData.SetBool(UnitySingleton<GameManager>.Instance.levelName + "Achieved_0_StopwatchCount", true, true);
			UnitySingleton<GameManager>.Instance.CollectGold(_achievementReward[0]);
		}

		// If the level has been completed in less than 60s and not already saved, collect the gold bonus.
		if(_defaultTime <= 60 && !savedAchievedStopWatch[1])
		{
			// Save locally and remotely
			_achievedStopWatch[1] = true;
			_savedAchievedStopWatch[1] = true;
			SaveData.SetBool(UnitySingleton<GameManager>.Instance.levelName + "Achieved_1_StopwatchCount", true, true);
			UnitySingleton<GameManager>.Instance.CollectGold(_achievementReward[1]);
		}

		// If the level has been completed in less than 50s and not already saved, collect the gold bonus.
		if(_defaultTime <= 50 && !savedAchievedStopWatch[2])
		{
			// Save locally and remotely
			_achievedStopWatch[2] = true;
			_savedAchievedStopWatch[2] = true;
			SaveData.SetBool(UnitySingleton<GameManager>.Instance.levelName + "Achieved_2_StopwatchCount", true, true);
			UnitySingleton<GameManager>.Instance.CollectGold(_achievementReward[2]);
		}

		UnitySingleton<GameManager>.Instance.EndOfLevel();
	}
	
	IEnumerator GameOverRoutine()
	{
		if(OnTimeOut != null)
		{
			OnTimeOut();
		}

		// Wait for the camera effect
		yield return new WaitForSeconds(2f);

		GameOver();
	}
	
	void GameOver()
	{
		UnitySingleton<GameManager>.Instance.RestartLevel();
	}

	/// <summary>
	/// Runs once per second from Awake, so time-out is detected up to one second late.
	/// </summary>
	void CheckTime() 
	{
		if(timeCounter >= _maxTime)
		{
			timeOut = true;
			StartCoroutine("GameOverRoutine");
			// Cancelled so the game over routine starts only once.
			CancelInvoke("CheckTime");
		}
	}

	private void DecreaseTotalEnemyCount()
	{
		_totalEnemyCount--;

		if(OnDecreaseEnemyCount != null)
		{
			OnDecreaseEnemyCount();
		}

		// timeCounter >= 0 ignores kills made during the negative bonus window; timeOut blocks a
		// finish after the game over has begun.
		if(totalEnemyCount <= 0 && timeCounter >= 0 && !timeOut)
		{
			// The finishing time is captured here before EndOfLevel, which reads _defaultTime for
			// best time and rewards.
			_defaultTime = timeCounter;
			EndOfLevel();
		}
	}

	private void GameHasStarted()
	{
		// The clock origin is the game start event, not scene load.
		_startTime = Time.time;
	}
}
