/*
 * Plays TimeLevel_1 with simulated button presses and walking, then checks counters, panels, gold,
 * stopwatch flags and the saved best time. Scene loads are recorded in loads through EngineHost's
 * onSceneLoading hook.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The challenge level TimeLevel_1: the level's world with TimeLevelManager and its thirty sacks (example/EnemyScene.cs).
public class TimeLevelTests : GameTest {
	readonly List<string> loads = new List<string>();
	static GameObject Find(string name) { return GameObject.Find(name); }
	static bool In(string panel) { return EngineHost.IsBroughtIn(Find(panel)); }

	public TimeLevelTests() {
		EngineHost.onSceneLoading = loads.Add;
	}

	static void Load() {
		EngineHost.LoadScene("TimeLevel_1");
		Run(1.1f);
	}

	static void Punch() {
		EngineHost.PressButton("Action");
		Run(0.4f);
	}


	// Thirty sacks at x 2, 4, 7, 9 and 11: punched from the spawn point, to its left and on to the right.
	static void PunchAll() {
		Punch();
		Walk(-1, 5);
		Punch();
		Walk(-1, 3.5f);
		Punch();
		Walk(1, 8);
		Punch();
		Walk(1, 9.5f);
		Punch();
	}

	[Fact]
	public void ChallengeLevel_AllSacksPunchedInTimeSaveTheStopwatchesTheirGoldAndTheBestTime() {
		Load();
		// A nonzero rope angle shows the sacks are already swinging at load.
		Assert.NotEqual(0, Find("SackRope_0").transform.localEulerAngles.z);
		PunchAll();
		Assert.Equal("0", Find("SackIcon(Clone)/SackCounter").GetComponent<SpriteText>().Text);
		Assert.Equal("Enemy   0", Find("EnemyCounter").GetComponent<GUIText>().text);
		float best = SaveData.GetFloat("TimeLevel_1_BestTime", 0);
		Assert.InRange(best, 1, 10);
		for (int i = 0; i < 3; i++) Assert.True(SaveData.GetBool("TimeLevel_1Achieved_" + i + "_StopwatchCount"));
		Assert.Equal(300 + 6, SaveData.GetInt("SavedGoldCount"));
		Run(3.5f);
		Assert.True(In("ChallengeScorePanel(Clone)"));
		// The shown time is floored to two decimals and ends with two apostrophes; for example, a
		// best of 3.456 is shown as 3.45''.
		Assert.Equal((Mathf.Floor(best * 100) / 100).ToString() + "''", Find("ChallengeScorePanel(Clone)/CurrentTime").GetComponent<SpriteText>().Text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ASecondWinPaysOnlyTheNewStopwatchesAndKeepsABetterBestTime() {
		SaveData.SetBool("TimeLevel_1Achieved_0_StopwatchCount", true);
		SaveData.SetFloat("TimeLevel_1_BestTime", 1, true);
		Load();
		PunchAll();
		// Stopwatch 0 was already earned, so this win pays 250 instead of the 300 paid for all
		// three stopwatches.
		Assert.Equal(250 + 6, SaveData.GetInt("SavedGoldCount"));
		// The stored best of 1 is kept, because a slower new time does not replace it.
		Assert.Equal(1, SaveData.GetFloat("TimeLevel_1_BestTime", 0));
		Assert.True(SaveData.GetBool("TimeLevel_1Achieved_2_StopwatchCount"));
	}

	[Fact]
	public void TimedOutTheLevelRestarts() {
		EngineHost.MarkLevelPaid("TimeLevel_1");
		Load();
		Walk(1, 6);
		// The level is left to run out its time without punching the sacks.
		Run(76.5f);
		Assert.True(In("TimeOutPanel(Clone)"));
		// Until the restart, only the first load is recorded; the reload follows 2 seconds later.
		Assert.Equal(new[] { "TimeLevel_1" }, loads);
		Run(2);
		Assert.Equal(new[] { "TimeLevel_1", "TimeLevel_1" }, loads);
		// A timeout saves no best time.
		Assert.False(SaveData.HasKey("TimeLevel_1_BestTime"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheInformationPanelShowsOnTheFirstPlayOnlyAndGoesWhenTheGameStarts() {
		Load();
		GameObject panel = Find("ChallengeInformationPanel(Clone)");
		Assert.NotNull(panel);
		Walk(1, 6);
		Assert.False(EngineHost.IsBroughtIn(panel));
		// Once hidden, the panel is moved to a y of 100.
		Assert.Equal(new Vector3(0, 100, 0), panel.transform.position);
		Restart();
		Load();
		// After a restart the panel is not created at all.
		Assert.Null(Find("ChallengeInformationPanel(Clone)"));
	}
}
