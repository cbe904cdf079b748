/*
 * Checks the challenge level grid, whose levels open by the total of saved villagers. The tests
 * seed TotalVillagerCount, look up open and locked buttons, and read the warning shown for a
 * locked level, the number of open buttons and the stopwatch marks.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : MenuTest {
	/// <summary>
	/// Finds the button of type T with the given levelID in the challenge panel, reading its public
	/// levelID field by reflection so one method serves both button types. Returns null when no
	/// button matches.
	/// </summary>
	static T Button<T>(int id) where T : Component {
		foreach (T b in Find("ChallengeLevelsPanel(Clone)").GetComponentsInChildren<T>())
			if ((int)typeof(T).GetField("levelID").GetValue(b) == id) return b;
		return null;
	}

	void OpenChallenges() {
		Menu();
		Tap("TapToStartButton(Clone)");
		Run(1f);
		Tap("ChallengeButton(Clone)");
		Run(1f);
	}

	[Fact]
	public void ChallengeLevels_OpenLevelLoadsAndALockedOneShowsTheVillagersNeeded() {
		// Level n needs 10 * (n - 1) villagers. With 14, level 2 is open and level 3 is not, and
		// locked level 4 needs 30 - 14 = 16 more, shown as ''16''.
		SaveData.SetInt("TotalVillagerCount", 14);
		OpenChallenges();
		Assert.True(In("ChallengeLevelsPanel(Clone)"));
		Assert.NotNull(Button<ChallengeLevelButtonControl>(2));
		Assert.Null(Button<ChallengeLevelButtonControl>(3));
		Assert.True(EngineHost.Tap(Button<ChallengeLevelLockedButtonControl>(4).gameObject));
		Run(0.5f);
		Assert.True(In("ChallengeWarningPanel(Clone)"));
		Assert.Contains("''16''", Find("ChallengeWarningPanel(Clone)/WarningText").GetComponent<SpriteText>().Text);
		EngineHost.PressMouseButton(0);
		Run(0.5f);
		Assert.False(In("ChallengeWarningPanel(Clone)"));
		Assert.True(EngineHost.Tap(Button<ChallengeLevelButtonControl>(2).gameObject));
		Run(0.6f);
		Assert.Contains("TimeLevel_2", loads);
		Assert.Contains("purchaseUnlockLevel(TimeLevel_2)", EngineHost.androidCalls);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TenVillagersPerLevelOpenTheGridAndBackLeavesTheWarning() {
		SaveData.SetInt("TotalVillagerCount", 80);
		// This key must light only the first of level 9's yellowButton marks.
		SaveData.SetBool("TimeLevel_9Achieved_1_StopwatchCount", true);
		OpenChallenges();
		Assert.Equal(9, Find("ChallengeLevelsPanel(Clone)").GetComponentsInChildren<ChallengeLevelButtonControl>().Length);
		Assert.Equal("80", Find("ChallengeLevelsPanel(Clone)/TotalSavedVillagers(Clone)").GetComponent<SpriteText>().Text);
		MeshRenderer[] marks = Button<ChallengeLevelButtonControl>(9).yellowButton;
		Assert.True(marks[0].enabled && !marks[1].enabled);

		// At 79 villagers level 9, which needs 80, is locked and the warning quotes 1. Escape
		// closes only the warning and leaves the level selection state.
		SaveData.SetInt("TotalVillagerCount", 79);
		OpenChallenges();
		EngineHost.Tap(Button<ChallengeLevelLockedButtonControl>(9).gameObject);
		Run(0.5f);
		Assert.Contains("''1''", Find("ChallengeWarningPanel(Clone)/WarningText").GetComponent<SpriteText>().Text);
		Press("Escape");
		Run(0.5f);
		Assert.False(In("ChallengeWarningPanel(Clone)"));
		Assert.True(In("ChallengeLevelsPanel(Clone)"));
		Assert.Equal(GuiManagerMainMenu.MenuState.ChallengeLevelSelection, GuiManagerMainMenu.Instance.menuState);
	}
}
