/*
 * Tracks game events and turns them into Google Play Games achievement progress. Awake builds a
 * table of achievements keyed by local names. Outside the main menu, it snapshots the stored kill
 * and break totals so each scene's share can be worked out. Event handlers route through
 * AchievementState, which updates stored counts and completion flags and then calls
 * ReportAchievment to send them to the service. The service callbacks set or clear the HasReported
 * flag. On the main menu, Start resends completed achievements that are not yet marked as
 * reported.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class AchievementManager : MonoBehaviour {
	
	/// <summary>
	/// Running totals: the stored count at Awake plus the kills or breaks made in this scene.
	/// </summary>
	int _killedEnemyCount;
	int _destroyedBoxCount;
	
	/// <summary>
	/// Snapshots taken at Awake. The difference from the running totals is this scene's increment;
	/// equality means nothing was killed or broken.
	/// </summary>
	int _startUpKilledEnemyCount;
	int _startUpDestroyedBoxesCount;
	
	/// <summary>
	/// Per-scene tallies, starting at zero with each new component and reported as increments when
	/// the level ends.
	/// </summary>
	int _foundedChestCountInThisLevel;
	int _savedVillagerCountInThisLevel;

	int _completedChallengeLevels;
	int _challengeLevelsCountWith3Stars;

	/// <summary>
	/// Set in Awake when this level already had all three stopwatch flags, so
	/// SetChallengeLevelAchievement does not count its stars a second time.
	/// </summary>
	bool _got3StartInThisChallengeLevel;

	/// <summary>
	/// Keys are the local names used throughout this class; each value carries the service id.
	/// </summary>
	Dictionary <string, Achievement> _achievement = new Dictionary<string, Achievement>();

	void Awake () {

		ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

		// Must run before the lookups below, since the table starts empty and any missing key
		// throws.
		CreateAchievements ();

		// The menu has no level state, so the snapshots are skipped there.
		if(Application.loadedLevelName == "MainMenu") return;
		_killedEnemyCount = _achievement["KillEnemies"].count;
		_destroyedBoxCount = _achievement["BreakBoxesAndVases"].count;

		_startUpKilledEnemyCount = _killedEnemyCount;
		_startUpDestroyedBoxesCount = _destroyedBoxCount;

		_completedChallengeLevels = _achievement["CompleteAllChallengeLevels"].count;
		_challengeLevelsCountWith3Stars = _achievement["Get3StarsOnAllChallengeLevels"].count;

		int starCount = 0;


		// Counts stored stopwatch flags 0 to 2 for this level; only when all three are set does
		// the count reach 3.
		for (int i = 0; i < 3; i++) {

			if(SaveData.GetBool(GameManager.Instance.levelName + "Achieved_" + i + "_StopwatchCount"))
			{
				starCount++;
			}

			if(starCount == 3)
			{
				_got3StartInThisChallengeLevel = true;
			}
		}

	}

	void OnEnable ()
	{
		// Level events are hooked only outside the main menu. OnDisable tests the same condition,
		// so each subscription is matched by its removal.
		if (Application.loadedLevelName != "MainMenu") {
			GameManager.OnPauseTheGame += Pause;
			GameManager.OnEndOfLevel += EndOfLevel;

			GameManager.OnLoadLevel += LoadLevel;
			// Every way of leaving a level goes to LoadLevel, which saves this scene's kill and
			// break deltas.
			GameManager.OnLoadMainMenu += LoadLevel;
			GameManager.OnLoadNextLevel += LoadLevel;
			GameManager.OnRestartLevel += LoadLevel;
			GameManager.OnResettingLevel += LoadLevel;

			GameManager.OnFoundChest += FoundChest;
			GameManager.OnFoundVillager += VillagerSaved;
			
			BossManager.OnEndOfBossLevel += EndOfBossLevel;
			BossManager.OnFinalBossIsDead += EndOfBossLevel;

			BoxesAndVasesDestroy.OnDestroyBoxesAndVases += BreakBoxes;

			EnemyHealth.OnEnemyDie += KillEnemy;
		}

		GuiManagerMainMenu.OnCallCreditsPanel += ReadInfo;
		CardBigControl.OnAcquiredCard += GetAllCards;


		// Unlock callbacks set or clear the reported flag; increment success may trigger an
		// explicit unlock.
		GPGManager.unlockAchievementFailedEvent += UnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent += UnlockAchievementFinished;
		GPGManager.incrementAchievementFailedEvent += IncrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += IncrementAchievementSucceededEvent;
	}

	void OnDisable () {
		if (Application.loadedLevelName != "MainMenu") {
			GameManager.OnPauseTheGame -= Pause;
			GameManager.OnEndOfLevel -= EndOfLevel;
			
			GameManager.OnLoadLevel -= LoadLevel;
			GameManager.OnLoadMainMenu -= LoadLevel;
			GameManager.OnLoadNextLevel -= LoadLevel;
			GameManager.OnRestartLevel -= LoadLevel;
			GameManager.OnResettingLevel -= LoadLevel;
			
			GameManager.OnFoundChest -= FoundChest;
			GameManager.OnFoundVillager -= VillagerSaved;
			
			BossManager.OnEndOfBossLevel -= EndOfBossLevel;
			BossManager.OnFinalBossIsDead -= EndOfBossLevel;
			
			BoxesAndVasesDestroy.OnDestroyBoxesAndVases -= BreakBoxes;
			
			EnemyHealth.OnEnemyDie -= KillEnemy;
		}
		
		GuiManagerMainMenu.OnCallCreditsPanel -= ReadInfo;
		CardBigControl.OnAcquiredCard -= GetAllCards;

		GPGManager.unlockAchievementFailedEvent -= UnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= UnlockAchievementFinished;
		GPGManager.incrementAchievementFailedEvent -= IncrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= IncrementAchievementSucceededEvent;
	}

	void Start ()
	{
		// Only the main menu resends pending unlocks.
		if (Application.loadedLevelName != "MainMenu") return;

		foreach (Achievement a in _achievement.Values) {
			// Catches achievements completed while signed out or whose earlier report failed; a
			// successful unlock callback then sets HasReported.
			if(PlayGameServices.isSignedIn() && a.hasComplete && !a.hasReported)
			{
				PlayGameServices.unlockAchievement(a.id, true);
			}
		}
	}

	void CreateAchievements () {
		// Add throws on a duplicate key, so each local name appears once. For Normal achievements,
		// a threshold is a time limit compared with a level's duration or timer.
		_achievement.Add("BeatBeeThor", new Achievement ("YOUR_ACHIEVEMENT_ID_BEAT_BEE_THOR", Achievement.AchievementType.Normal));
		_achievement.Add("BeatGomoku", new Achievement ("YOUR_ACHIEVEMENT_ID_BEAT_GOMOKU", Achievement.AchievementType.Normal));
		_achievement.Add("BeatBorzandar", new Achievement ("YOUR_ACHIEVEMENT_ID_BEAT_BORZANDAR", Achievement.AchievementType.Normal));
		_achievement.Add("BeatALevelWithoutKillingAnEnemy", new Achievement ("YOUR_ACHIEVEMENT_ID_NO_KILLS", Achievement.AchievementType.Normal));
		_achievement.Add("BeatALevelWithoutBreakAnything", new Achievement ("YOUR_ACHIEVEMENT_ID_NO_BREAKS", Achievement.AchievementType.Normal));
		_achievement.Add("BeatLevel30UnderTwoMinutes", new Achievement ("YOUR_ACHIEVEMENT_ID_LEVEL30_UNDER_TWO_MINUTES", Achievement.AchievementType.Normal, 120));
		
		// For Incremental achievements, the threshold is the total the stored count must reach.
		_achievement.Add("SaveAllVillagersInAct1", new Achievement ("YOUR_ACHIEVEMENT_ID_VILLAGERS_ACT1", Achievement.AchievementType.Incremental, 30));
		_achievement.Add("SaveAllVillagersInAct2", new Achievement ("YOUR_ACHIEVEMENT_ID_VILLAGERS_ACT2", Achievement.AchievementType.Incremental, 30));
		_achievement.Add("SaveAllVillagersInAct3", new Achievement ("YOUR_ACHIEVEMENT_ID_VILLAGERS_ACT3", Achievement.AchievementType.Incremental, 30));

		_achievement.Add("FindAllChestInAct1", new Achievement ("YOUR_ACHIEVEMENT_ID_CHESTS_ACT1", Achievement.AchievementType.Incremental, 10));
		_achievement.Add("FindAllChestInAct2", new Achievement ("YOUR_ACHIEVEMENT_ID_CHESTS_ACT2", Achievement.AchievementType.Incremental, 10));
		_achievement.Add("FindAllChestInAct3", new Achievement ("YOUR_ACHIEVEMENT_ID_CHESTS_ACT3", Achievement.AchievementType.Incremental, 10));

		_achievement.Add("KillEnemies", new Achievement ("YOUR_ACHIEVEMENT_ID_KILL_ENEMIES", Achievement.AchievementType.Incremental, 500));
		_achievement.Add("BreakBoxesAndVases", new Achievement ("YOUR_ACHIEVEMENT_ID_BREAK_BOXES", Achievement.AchievementType.Incremental, 1000));

		_achievement.Add("BeatAnyChallengeLevelUnder40Seconds", new Achievement ("YOUR_ACHIEVEMENT_ID_CHALLENGE_UNDER_40_SECONDS", Achievement.AchievementType.Normal, 40));
		_achievement.Add("CompleteAllChallengeLevels", new Achievement ("YOUR_ACHIEVEMENT_ID_ALL_CHALLENGE_LEVELS", Achievement.AchievementType.Incremental, 9));
		_achievement.Add("Get3StarsOnAllChallengeLevels", new Achievement ("YOUR_ACHIEVEMENT_ID_3_STARS_ALL_CHALLENGE_LEVELS", Achievement.AchievementType.Incremental, 9));

		_achievement.Add("GetAllCards", new Achievement ("YOUR_ACHIEVEMENT_ID_ALL_CARDS", Achievement.AchievementType.Incremental, 10));
		_achievement.Add("ReadInfo", new Achievement ("YOUR_ACHIEVEMENT_ID_READ_INFO", Achievement.AchievementType.Normal));
	}

	void ReportAchievment (Achievement achievement, int increment)
	{
		// When signed out nothing is sent, but the stored state remains for Start on the menu to
		// resend.
		if (PlayGameServices.isSignedIn ()) {

			if (achievement.type == Achievement.AchievementType.Normal) {
				PlayGameServices.unlockAchievement (achievement.id, true);
			} else if (achievement.type == Achievement.AchievementType.Incremental && increment > 0) {
				PlayGameServices.incrementAchievement (achievement.id,  increment);
			}

			// Once the achievement is stored as complete, the success handler is called with
			// newlyUnlocked true, so an explicit unlock is also sent.
			if (SaveData.GetBool ("Achievement_" + achievement.id + "_HasComplete"))
			{
				IncrementAchievementSucceededEvent(achievement.id, true);
			}
		}
	}

	void SaveTheReportData (string achievementId, bool state)
	{
		SaveData.SetBool("Achievement_" + achievementId + "_HasReported", state);
	}
	
	void AchievementState (Achievement achievement, int increment = 0)
	{
		// Completed achievements are ignored, so repeated triggers do nothing.
		if (achievement.type == Achievement.AchievementType.Normal && !achievement.hasComplete) {
			SaveData.SetBool ("Achievement_" + achievement.id + "_HasComplete", true);
			// For Normal achievements, ReportAchievment unlocks without using the increment.
			ReportAchievment (achievement, 100);
		} else if (achievement.type == Achievement.AchievementType.Incremental && !achievement.hasComplete) {

			// Adds this call's increment to the stored progress before testing for completion.
			int temp = SaveData.GetInt("Achievement_" + achievement.id + "_Count");
			SaveData.SetInt("Achievement_" + achievement.id + "_Count", temp + increment);

			// Either test marks completion, e.g. threshold 500 with a count of 500 or more.
			if(achievement.percentage == 100 || achievement.count >= achievement.threshold)
			{
				SaveData.SetBool("Achievement_" + achievement.id + "_HasComplete", true);
			}

			ReportAchievment(achievement, increment);
		}
	}

	void SaveAchievementCounts ()
	{
		// Sends only this scene's share, e.g. 120 at Awake and 135 now adds 15.
		AchievementState (_achievement["BreakBoxesAndVases"], _destroyedBoxCount - _startUpDestroyedBoxesCount);
		AchievementState (_achievement["KillEnemies"], _killedEnemyCount - _startUpKilledEnemyCount);
	}
	
	void BeatALevelWithoutKillingAnEnemy ()
	{
		// Challenge and boss levels never qualify.
		if(GameManager.Instance.levelPrefixName == "TimeLevel" || GameManager.Instance.levelPrefixName == "BossLevel") return;

		// Equal running and start-up counts mean nothing was killed in this scene.
		if (_killedEnemyCount == _startUpKilledEnemyCount) {
			AchievementState (_achievement["BeatALevelWithoutKillingAnEnemy"]);
		}
	}

	void BeatALevelWithoutBreakAnything ()
	{
		if(GameManager.Instance.levelPrefixName == "TimeLevel" || GameManager.Instance.levelPrefixName == "BossLevel") return;

		if (_destroyedBoxCount == _startUpDestroyedBoxesCount) {
			AchievementState (_achievement["BeatALevelWithoutBreakAnything"]);
		}
	}

	void FindAllChests () {
		// The level prefix picks the act; other prefixes report nothing. This scene's chest tally
		// is the increment.
		switch (GameManager.Instance.levelPrefixName) {
			
		case "World1":
			AchievementState (_achievement["FindAllChestInAct1"], _foundedChestCountInThisLevel);
			break;
		case "World2":
			AchievementState (_achievement["FindAllChestInAct2"], _foundedChestCountInThisLevel);
			break;
		case "World3":
			AchievementState (_achievement["FindAllChestInAct3"], _foundedChestCountInThisLevel);
			break;
		}
	}
	
	void SaveAllVillagers () {
		switch (GameManager.Instance.levelPrefixName) {
			
		case "World1":
			AchievementState (_achievement["SaveAllVillagersInAct1"], _savedVillagerCountInThisLevel);
			break;
		case "World2":
			AchievementState (_achievement["SaveAllVillagersInAct2"], _savedVillagerCountInThisLevel);
			break;
		case "World3":
			AchievementState (_achievement["SaveAllVillagersInAct3"], _savedVillagerCountInThisLevel);
			break;
		}
	}
	
	void BeatLevel30UnderTime () {
		// Only World3 level 10 qualifies, and its duration must be below the threshold of 120.
		if (GameManager.Instance.levelPrefixName != "World3" || GameManager.Instance.levelID != 10)
			return;
		
		if (GameManager.Instance.levelDuration < _achievement["BeatLevel30UnderTwoMinutes"].threshold) {
			AchievementState(_achievement["BeatLevel30UnderTwoMinutes"]);
		}
	}

	void SetChallengeLevelAchievement ()
	{
		// The per-level _Completed flag makes each challenge level count once toward the 9 needed.
		if (!SaveData.GetBool(GameManager.Instance.levelName + "_Completed"))
		{
			SaveData.SetBool(GameManager.Instance.levelName + "_Completed", true);
			_completedChallengeLevels++;
			AchievementState(_achievement["CompleteAllChallengeLevels"], 1);
		}

		// Counts only levels that reach three stars in this play, because the Awake snapshot
		// excludes levels that already had them.
		if (!_got3StartInThisChallengeLevel)
		{
			int starCount = 0;
			for (int i = 0; i < 3; i++)
			{
				if (SaveData.GetBool(GameManager.Instance.levelName + "Achieved_" + i + "_StopwatchCount"))
				{
					starCount++;
				}
			}
			if (starCount == 3)
			{
				_challengeLevelsCountWith3Stars++;
				AchievementState(_achievement["Get3StarsOnAllChallengeLevels"], 1);
			}
		}

		// Compares the challenge timer with the threshold of 40.
		if (TimeLevelManager.Instance.currentTime < _achievement["BeatAnyChallengeLevelUnder40Seconds"].threshold)
		{
			AchievementState(_achievement["BeatAnyChallengeLevelUnder40Seconds"]);
		}
		
	}

	void UnlockAchievementFailed (string id, string error)
	{
		// Clearing HasReported makes Start on the menu retry the unlock.
		SaveTheReportData (id, false);
	}


	void UnlockAchievementFinished (string id, bool success)
	{
		SaveTheReportData (id, true);
	}

	void IncrementAchievementFailedEvent (string achievementId, string error)
	{
	}


	void IncrementAchievementSucceededEvent (string achievementId, bool newlyUnlocked)
	{
		// When an increment completes the achievement on the service, an explicit unlock is also
		// sent.
		if (newlyUnlocked)
			PlayGameServices.unlockAchievement(achievementId, true);
	}

	void Pause (bool paused)
	{
	}
	
	void EndOfLevel () {
		// World levels run all normal-level checks and TimeLevel runs the challenge checks; boss
		// ends arrive through EndOfBossLevel instead.
		switch (GameManager.Instance.levelPrefixName) {
			
		case "World1":
		case "World2":
		case "World3":
			//Levelend

			BeatALevelWithoutKillingAnEnemy ();
			BeatALevelWithoutBreakAnything();
			FindAllChests ();
			SaveAllVillagers ();
			BeatLevel30UnderTime ();

			break;
		case "TimeLevel":
			//Challenge Level end

			SetChallengeLevelAchievement ();

			break;
		}
	}

	void LoadLevel ()
	{
		SaveAchievementCounts ();
	}

	void EndOfBossLevel ()
	{
		// levelID picks the boss; any other id reports nothing. Both boss-end events land here.
		switch (GameManager.Instance.levelID) {

		case 1:
			AchievementState(_achievement["BeatBeeThor"]);
			break;
		case 2:
			AchievementState(_achievement["BeatGomoku"]);
			break;
		case 3:
			AchievementState(_achievement["BeatBorzandar"]);
			break;
		}
	}

	void ReadInfo () {
		AchievementState (_achievement["ReadInfo"]);
	}
	
	void GetAllCards (int cardId) {
		// Adds one per acquired-card event toward the threshold of 10.
		AchievementState (_achievement["GetAllCards"], 1);
	}

	void BreakBoxes () {
		_destroyedBoxCount++;

		// Reports only when the running count equals the threshold exactly, not on each break. It
		// saves this level's breaks so far, which completes it, so the level's end adds none again.
		if(_destroyedBoxCount == _achievement["BreakBoxesAndVases"].threshold)
		{
			AchievementState (_achievement["BreakBoxesAndVases"], _destroyedBoxCount - _startUpDestroyedBoxesCount);
		}
	}

	void KillEnemy () {
		_killedEnemyCount++;

		// Reports only when the running count equals the threshold exactly, not on each kill. It
		// saves this level's kills so far, which completes it, so the level's end adds none again.
		if(_killedEnemyCount == _achievement["KillEnemies"].threshold)
		{
			AchievementState (_achievement["KillEnemies"], _killedEnemyCount - _startUpKilledEnemyCount);
		}
	}

	void FoundChest () {
		// Counted per scene and added as an increment by FindAllChests at level end.
		_foundedChestCountInThisLevel++;
	}

	void VillagerSaved () {
		_savedVillagerCountInThisLevel++;
	}
}
