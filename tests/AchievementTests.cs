/*
 * Plays whole scenes through EngineHost, then checks the achievement progress left in SaveData and
 * the game-service calls logged in EngineHost.pluginCalls. Each test first seeds save values,
 * signs in, or both. It then plays a menu, level, boss or challenge scene with the ServiceTest
 * helpers and reads counts and flags from keys built as KeyPrefix, then the id, then a suffix.
 * Reports keeps only logged calls whose text contains "Achievement(", so increments and unlocks
 * both count, and an empty list means nothing was sent.
 */
using UnityEngine;
using Xunit;

// Achievements: AchievementManager saves progress and reports it to game services only when a test signs in.
public class AchievementTests : ServiceTest {
	const string KeyPrefix = "Achievement_YOUR_ACHIEVEMENT_ID_";

	/// <summary>
	/// For example, Count("BREAK_BOXES") reads "Achievement_YOUR_ACHIEVEMENT_ID_BREAK_BOXES_Count";
	/// Complete reads the same prefix with "_HasComplete".
	/// </summary>
	static int Count(string id) { return SaveData.GetInt(KeyPrefix + id + "_Count"); }
	static bool Complete(string id) { return SaveData.GetBool(KeyPrefix + id + "_HasComplete"); }
	static string[] Reports() { return EngineHost.pluginCalls.FindAll(c => c.Contains("Achievement(")).ToArray(); }

	/// <summary>
	/// The card is addressed by its number in the object names CardSmall_&lt;id&gt; and
	/// CardBig_&lt;id&gt;, so id picks which card is bought; each step is followed by a Run before
	/// the next object is looked up.
	/// </summary>
	static void BuyCard(int id) {
		Tap("CardsButton(Clone)");
		Run(1f);
		EngineHost.PressMouseButton(0);
		Run(0.5f);
		Tap("CardSmall_" + id + "/Front");
		Run(0.5f);
		Tap("CardBig_" + id + "/BuyButton");
		Run(0.5f);
	}

	[Fact]
	public void Achievements_ALevelsBoxChestAndVillagerAreSavedAndReportedWhenSignedIn() {
		EngineHost.SignInGameServices();
		Level();
		At(60.5f);
		Strike();
		Strike();
		At(90.5f);
		Strike();
		At(94.5f);
		Strike();
		// Expected after one chest, one villager, one broken box and no kill: each count is 1,
		// NO_KILLS is complete, and NO_BREAKS is not because a box broke.
		EndAndLeave();
		Assert.Equal(1, Count("CHESTS_ACT1"));
		Assert.Equal(1, Count("VILLAGERS_ACT1"));
		Assert.Equal(1, Count("BREAK_BOXES"));
		Assert.True(Complete("NO_KILLS"));
		Assert.False(Complete("NO_BREAKS"));
		Assert.Contains("PlayGameServices.incrementAchievement(YOUR_ACHIEVEMENT_ID_CHESTS_ACT1, 1)", Reports());
		Assert.Contains("PlayGameServices.incrementAchievement(YOUR_ACHIEVEMENT_ID_VILLAGERS_ACT1, 1)", Reports());
		Assert.Contains("PlayGameServices.incrementAchievement(YOUR_ACHIEVEMENT_ID_BREAK_BOXES, 1)", Reports());
		Assert.Contains("PlayGameServices.unlockAchievement(YOUR_ACHIEVEMENT_ID_NO_KILLS)", Reports());
		Assert.True(SaveData.GetBool(KeyPrefix + "NO_KILLS_HasReported"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheFiveHundredthKillCompletesKillsAndLosesNoKillsButNothingIsReportedSignedOut() {
		// Seeded at 499, so the single kill below makes 500, which the assertions treat as the
		// completing count; no sign-in is made, so Reports must stay empty.
		SaveData.SetInt(KeyPrefix + "KILL_ENEMIES_Count", 499);
		Level();
		At(9.5f);
		At(245);
		Run(1);
		At(250.5f, 4);
		Strike("SpellAttack");
		Assert.Null(GameObject.Find("Beetle"));
		Assert.True(Complete("KILL_ENEMIES"));
		EndAndLeave();
		Assert.Equal(500, Count("KILL_ENEMIES"));
		Assert.False(Complete("NO_KILLS"));
		Assert.True(Complete("NO_BREAKS"));
		Assert.Empty(Reports());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheLastCardCompletesUnreportedAndTheMenuResendsItWhenSignedIn() {
		SaveData.SetInt("SavedGoldCount", 1500);
		// With the count at 9, buying one card makes 10 and completes ALL_CARDS while signed out,
		// so nothing is reported yet.
		SaveData.SetInt(KeyPrefix + "ALL_CARDS_Count", 9);
		Menu();
		BuyCard(0);
		Assert.True(Complete("ALL_CARDS"));
		Assert.Empty(Reports());
		// The completion survives Restart in SaveData, and only the signed-in menu sends it:
		// exactly one unlock call, and HasReported is then set.
		Restart();
		EngineHost.SignInGameServices();
		Menu();
		Assert.Equal(new[] { "PlayGameServices.unlockAchievement(YOUR_ACHIEVEMENT_ID_ALL_CARDS)" }, Reports());
		Assert.True(SaveData.GetBool(KeyPrefix + "ALL_CARDS_HasReported"));
	}

	[Fact]
	public void SignedInACardIsCountedAndIncrementedOnGameServices() {
		EngineHost.SignInGameServices();
		SaveData.SetInt("SavedGoldCount", 1500);
		Menu();
		BuyCard(4);
		Assert.Equal(1, Count("ALL_CARDS"));
		Assert.False(Complete("ALL_CARDS"));
		Assert.Contains("PlayGameServices.incrementAchievement(YOUR_ACHIEVEMENT_ID_ALL_CARDS, 1)", Reports());
		Assert.DoesNotContain("PlayGameServices.unlockAchievement(YOUR_ACHIEVEMENT_ID_ALL_CARDS)", Reports());
	}

	[Theory]
	[InlineData(1, "BEAT_BEE_THOR")]
	[InlineData(3, "BEAT_BORZANDAR")]
	public void ABeatenBossCompletesItsOwnAchievement(int boss, string id) {
		EngineHost.LoadScene("BossLevel_" + boss);
		Run(1.5f);
		// Three hits of 10 are made on the boss named Boss_<boss> before the scene runs on.
		for (int i = 0; i < 3; i++) GameObject.Find("Boss_" + boss).GetComponent<BossHealth>().MsgGetHitByPlayer(10);
		Run(1.5f);
		// Checks all three boss ids, so only the beaten boss's achievement may be complete;
		// BEAT_GOMOKU is never the expected id here and must stay false.
		foreach (string a in new[] { "BEAT_BEE_THOR", "BEAT_GOMOKU", "BEAT_BORZANDAR" }) Assert.Equal(a == id, Complete(a));
		Assert.Empty(EngineHost.errors);
	}


	// Wins TimeLevel_1: its thirty sacks punched from the spawn point, to its left (the first step starts the clock, then
	// the given wait) and on to the right.
	static void WinChallenge(float wait) {
		EngineHost.LoadScene("TimeLevel_1");
		Run(1.1f);
		for (int i = 0; i < 5; i++) {
			// Steps traced: i=1 walks left 5, i=2 left 3.5, i=3 right 8, i=4 right 9.5, with a
			// Strike after each and one before the first walk, five in all; the wait comes right
			// after the first walk.
			if (i > 0) Walk(i < 3 ? -1 : 1, new[] { 5, 3.5f, 8, 9.5f }[i - 1]);
			if (i == 1) Run(wait);
			Strike();
		}
		Assert.True(GameManager.Instance.isLevelDone);
	}

	[Fact]
	public void AChallengeLevelCountsOnceAndForThreeStarsOnlyWithAllThreeStopwatches() {
		// A wait of 52 earns only the first stopwatch, no three-star count and no under-40-seconds
		// flag.
		WinChallenge(52);
		Assert.True(SaveData.GetBool("TimeLevel_1Achieved_1_StopwatchCount"));
		Assert.False(SaveData.GetBool("TimeLevel_1Achieved_2_StopwatchCount"));
		Assert.Equal(1, Count("ALL_CHALLENGE_LEVELS"));
		Assert.Equal(0, Count("3_STARS_ALL_CHALLENGE_LEVELS"));
		Assert.False(Complete("CHALLENGE_UNDER_40_SECONDS"));
		Restart();
		WinChallenge(0);
		// Winning again with no wait leaves ALL_CHALLENGE_LEVELS at 1, so a level counts once, but
		// now adds the three-star count and the under-40 flag.
		Assert.Equal(1, Count("ALL_CHALLENGE_LEVELS"));
		Assert.Equal(1, Count("3_STARS_ALL_CHALLENGE_LEVELS"));
		Assert.True(Complete("CHALLENGE_UNDER_40_SECONDS"));
		Restart();
		WinChallenge(0);
		// A third three-star win still leaves the three-star count at 1.
		Assert.Equal(1, Count("3_STARS_ALL_CHALLENGE_LEVELS"));
		Assert.Empty(EngineHost.errors);
	}
}
