using UnityEngine;
using System.Collections;

public class GameManager : UnitySingleton<GameManager>
{
	public static event System.Action OnGameHasStarted,
		PlayerIsDead,
		OnEndOfLevel,
		OnResettingLevel,
		OnLoadMainMenu,
		OnLoadNextLevel,
		OnRestartLevel;

	public static event System.Action<bool> OnPauseTheGame;

	public static event System.Action OnLoadLevel;

	public static event System.Action OnDecreaseLifeCount,
		OnIncreaseLifeCount,
		OnUseExtraLife,
		OnGetMana,
		OnUseMana,
		OnFoundVillager,
		OnFoundChest;

	public static event System.Action<int> OnCollectGold;

	private string _nextLevelName;

	private int _lifeCount = 3,
		_defaultLifeCount = 3;

	private bool _extraLife, _extraOneTimeLife, _usedExtraOneTimeLife;

	private int _manaCount,
		_defaultManaCount = 3;

	private bool _extraMana;

	private bool _gameHasStarted;

	private float _durationBeforeLoadTheLevel = 0.5f,
		_durationForResetGame = 2f;

	private VillagerState[] _villagers = { new VillagerState(), new VillagerState(), new VillagerState() };

	private bool _godMode = false;

	#region Properties

	//  -------------------------------
	//  LEVEL

	public string levelName { get { return Application.loadedLevelName; } }
	// for instance: 'World1'
	public string levelPrefixName { get; private set; }
	// for instance: 2
	public int levelID { get; private set; }

	// for instance 'World1_3'
	public string nextLevelName
	{
		get
		{
			switch (levelPrefixName)
			{
				case "World1":
				case "World2":
				case "World3":
					if (levelID < 10)
					{
						_nextLevelName = levelPrefixName + "_" + (levelID + 1).ToString();
					}
					else if (levelID == 10)
					{
						if (levelPrefixName == "World1")
							_nextLevelName = "BossLevel_1";
						else if (levelPrefixName == "World2")
							_nextLevelName = "BossLevel_2";
						else if (levelPrefixName == "World3")
							_nextLevelName = "BossLevel_3";
					}
					break;
				case "BossLevel":
					if (levelID == 1)
						_nextLevelName = "World2_1";
					else if (levelID == 2)
						_nextLevelName = "World3_1";
					else if (levelID == 3)
						_nextLevelName = "MainMenu";
					break;
				case "TimeLevel":  _nextLevelName = "MainMenu"; break;
			}

			// The value persists from the previous call, so a prefix or ID not matched above (for
			// instance World1 with levelID above 10, or an unknown prefix) returns the last
			// computed name, or null on the first call.
			return _nextLevelName;
		}
	}

	public bool gameHasStarted { get { return _gameHasStarted; } }

	public bool isGameOver { get { return (lifeCount <= 0) ? true : false; } }

	public bool isLevelDone { get; private set; }

	//  -------------------------------
	//  GOLD

	public int goldCount { get; private set; }

	public int savedGoldCount { get { return SaveData.GetInt("SavedGoldCount", 0); } }

	public int goldCountTotal { get { return goldCount + savedGoldCount; } }

	//  -------------------------------
	//  CHEST

	public bool foundChest { get; private set; }

	/// <summary>
	/// Keyed by the full scene name, such as FoundChest_World1_3, matching the key written in
	/// SaveAllGameData.
	/// </summary>
	public bool savedFoundChest { get { return SaveData.GetBool("FoundChest_" + levelName, false); } }

	public bool foundChestState { get { return (foundChest || savedFoundChest) ? true : false; } }

	//  -------------------------------
	//  VILLAGER

	public VillagerState[] villagers { get { return _villagers; } }

	//  -------------------------------
	//  TIMING

	public float levelDuration { get { return Time.timeSinceLevelLoad; } }

	//  -------------------------------
	//  PLAYER

	public Transform player { get; private set; }

	public bool playerCanGetHit { get; set; }

	#region health

	public int lifeCount { get { return _lifeCount; } }

	public int maxLifeCount { get { return (_extraLife) ? _defaultLifeCount + 1 : _defaultLifeCount; } }

	public bool fullHealth { get { return (lifeCount == maxLifeCount) ? true : false; } }

	public bool extraOneTimeLife { get { return _extraOneTimeLife; } }

	#endregion

	#region Mana

	public int manaCount { get { return _manaCount; } }

	public int maxManaCount { get { return (_extraMana) ? _defaultManaCount + 1 : _defaultManaCount; } }

	public bool fullMana { get { return (manaCount == maxManaCount) ? true : false; } }

	public bool extraMana { get { return _extraMana; } }

	#endregion

	#endregion


	#region Event Functions
	void Awake()
	{
		// parent this gamobject, to selected gameobject tag
		ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

		// Scene names must follow Prefix_Number, such as World1_3 or BossLevel_2; a name without
		// an underscore throws an index error, and a non-numeric suffix makes int.Parse throw.
		levelID = int.Parse(SplittedLevelName(levelName)[1]);
		levelPrefixName = SplittedLevelName(levelName)[0];

		playerCanGetHit = true;

		_extraMana = SaveData.GetBool("ExtraMana", false);
		_extraOneTimeLife = SaveData.GetBool("ExtraOneTimeLife", false);

		// maxManaCount already reflects _extraMana, so _extraMana has to be loaded before this
		// line.
		_manaCount = (SaveData.GetBool("FullManaOnStartup", false)) ? maxManaCount : 0;

		// is the villager has been found?
		for (int i = 0; i < villagers.Length; i++)
		{
			// The key combines prefix, ID and index, for instance Found_World1_Level_3_Villager_0,
			// and must stay identical to the key written in SaveAllGameData or saved progress is
			// lost.
			villagers[i].savedFoundVillager = SaveData.GetBool("Found_" + levelPrefixName + "_Level_" + levelID + "_Villager_" + i, false);
		}
	}
	#endregion

	#region Game Actions

	public void GameHasStarted()
	{
		_gameHasStarted = true;

		if (OnGameHasStarted != null) OnGameHasStarted();
	}

	public void SetPlayer(Transform playerTransform)
	{
		player = playerTransform;
	}

	public void PlayerGetHit()
	{
		if (_godMode || !playerCanGetHit) return;

		// The one-time extra life absorbs exactly one hit per manager instance; every later hit,
		// or any hit without that perk, costs a life.
		if (!extraOneTimeLife || (extraOneTimeLife && _usedExtraOneTimeLife))
		{
			_lifeCount--;
			if (OnDecreaseLifeCount != null) OnDecreaseLifeCount();
		}
		else
		{
			if (extraOneTimeLife && !_usedExtraOneTimeLife)
			{
				_usedExtraOneTimeLife = true;
				if (OnUseExtraLife != null) OnUseExtraLife();
			}
		}

		// Checked after both branches, so a hit absorbed by the extra life still ends the game if
		// lives were already at zero.
		if (lifeCount <= 0) GameOver();
	}

	public void CollectGold(int value)
	{
		goldCount += value;
		if (OnCollectGold != null) OnCollectGold(goldCountTotal);
	}

	public void CollectLife()
	{
		if (lifeCount < maxLifeCount)
		{
			_lifeCount++;
			if (OnIncreaseLifeCount != null) OnIncreaseLifeCount();
		}
	}

	public void CollectMana()
	{
		if (manaCount < maxManaCount)
		{
			_manaCount = maxManaCount;
			if (OnGetMana != null) OnGetMana();
		}
	}

	public void UseMana()
	{
		if (manaCount > 0)
		{
			_manaCount--;
			if (OnUseMana != null) OnUseMana();
		}
	}

	//  -------------------------------
	//  CHEST
	
	public void FindingTheChest()
	{
		foundChest = true;
		if (OnFoundChest != null) OnFoundChest();
	}

	//  -------------------------------
	//  VILLAGER
	public void SetVillagerName(int id, string villagerName)
	{
		_villagers[id].villagerName = villagerName;
	}

	public void SetVillagerID(int id)
	{
		_villagers[id].villagerID = id;
	}

	public void FoundVillager(int id)
	{
		_villagers[id].foundVillager = true;
		if (OnFoundVillager != null) OnFoundVillager();
	}

	public bool GetVillagerStates(int id)
	{
		// Also caches the combined found state in foundVillagerState as a side effect of reading
		// it.
		return _villagers[id].foundVillagerState = (_villagers[id].foundVillager || _villagers[id].savedFoundVillager) ? true : false;
	}

	//  -------------------------------
	//  LEVEL

	public void EndOfLevel()
	{
		isLevelDone = true;
		playerCanGetHit = false;
		SaveProgress();
		if (OnEndOfLevel != null) OnEndOfLevel();

	}

	public void SaveProgress()
	{
		// save game data using a custom class called SaveData
		SaveAllGameData();
	}

	public void LoadMainMenu()
	{
		Debug.Log("GameManager.LoadMainMenu");
		// need to revert back the Time.timeScale to normal in here
		if (Time.timeScale == 0) Time.timeScale = 1;
		if (OnLoadMainMenu != null) OnLoadMainMenu();
		StartCoroutine(LoadLevel("MainMenu"));
	}

	public void LoadNextLevel()
	{
		if (OnLoadNextLevel != null) OnLoadNextLevel();
		StartCoroutine(LoadLevel(nextLevelName));
	}

	public void RestartLevel()
	{
		// Restart can be triggered from the pause menu; without this, the scaled wait in LoadLevel
		// would never end.
		Time.timeScale = 1;
		if (OnRestartLevel != null) OnRestartLevel();
		StartCoroutine(LoadLevel(levelName));
	}

	public void LoadLevelWithName(string level)
	{
		if (OnLoadLevel != null) OnLoadLevel();
		StartCoroutine(LoadLevel(level));
	}

	#endregion

	#region PRIVATE METHODS
	//  -------------------------------
	//  GAME STATE

	// on pause handler
	public void PauseGame()
	{
		// Ignored once lives reach zero, so the pending ResetGame wait, which runs on scaled time,
		// is not frozen.
		if (isGameOver) return;
		if (OnPauseTheGame != null) OnPauseTheGame(true);
		Time.timeScale = 0;
	}

	// on resume handler
	public void ResumeGame()
	{
		Time.timeScale = 1;
		if (OnPauseTheGame != null) OnPauseTheGame(false);
	}

	void GameOver()
	{
		if (PlayerIsDead != null) PlayerIsDead();
		// Started by name so it can be stopped with StopCoroutine("ResetGame").
		StartCoroutine("ResetGame");

	}

	/// <summary>
	/// Resets the game.
	/// </summary>
	/// <returns>return a 'IENumerator'</returns>
	IEnumerator ResetGame()
	{
		yield return new WaitForSeconds(_durationForResetGame);
		if (OnResettingLevel != null) OnResettingLevel();
		StartCoroutine(LoadLevel(levelName));
	}

	void SaveAllGameData()
	{
		/* + BEFORE SAVE THE CURRENT GAME, 
		 * make sure that current scene is not 'TimeLevel' or 'BossLevel'
		 * so it won't record the level that player has been through
		 * but player just played for a while and possibly collect
		 * some golds
		 */
		if (levelPrefixName != "TimeLevel" && levelPrefixName != "BossLevel")
		{
			// prefix all Keys with 'level name' as the prefix
			// for instance: World1_1, World1_2, World1_3
			SaveData.SetBool("FoundChest_" + levelName, foundChestState);

			// save villager and total villager
			for (int i = 0; i < villagers.Length; i++)
			{
				SaveData.SetBool("Found_" + levelPrefixName + "_Level_" + levelID + "_Villager_" + i, GetVillagerStates(i));
				// total villager count
				int totalVillagerCount = SaveData.GetInt("TotalVillagerCount", 0);
				// Adds one for each villager found during this play only, not counting saved
				// finds; a saved villager's cage is gone on replay, so it can't be found again.
				SaveData.SetInt("TotalVillagerCount", totalVillagerCount + ((villagers[i].foundVillager) ? 1 : 0));
			}
		}

		// save golds
		SaveData.SetInt("SavedGoldCount", goldCountTotal);

		// because it's unsafe to use PlayerPrefs.HasKey
		// e.g. World2_1 = true
		if (nextLevelName != "MainMenu") SaveData.SetBool(_nextLevelName, true);

		// save game
		SaveData.Save();
	}

	IEnumerator LoadLevel(string level)
	{
		yield return new WaitForSeconds(_durationBeforeLoadTheLevel);
		// Code after LoadLevel still runs in this frame, because the scene switch takes effect at
		// the end of the frame.
		Application.LoadLevel(level);
		Debug.Log("GameManager.LoadLevel:" + level);

		// Send 'the name of level to load' as parameter to the Android native code, 
		// it's for returning the value when ask to examine the in-app purchase transaction
		// for unlocking the level
		AndroidJavaObject startActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		// Passes the level name to a Java method on the current Android activity; this uses the
		// Android JNI bridge and runs on every level load.
		startActivity.Call("purchaseUnlockLevel", level);
	}
	#endregion

	#region HELPER FUNCTIONS

	string[] SplittedLevelName(string levelName)
	{
		char[] delimiterChars = { '_' };
		return levelName.Split(delimiterChars);
	}
	#endregion

	public void exitLevel(string param)
	{
		Debug.Log(param);
		LoadMainMenu();
	}
}
