/*
 * Checks adventure level selection in the main menu. It covers which worlds, levels and boss
 * buttons the saved keys open, what a locked button does, how a level tile marks saved villagers
 * and its chest, and what tapping an open level loads. Each test seeds SaveData before calling
 * Menu. It then taps through the panels, pausing with Run between taps while each panel comes in,
 * and compares the scenes recorded in loads.
 */
using UnityEngine;
using Xunit;

public class AdventureTests : MenuTest {
	/// <summary>
	/// Returns the level button whose levelID matches id inside that world's levels panel, or null
	/// when no button there carries that id.
	/// </summary>
	static GameObject Level(int world, int id) {
		foreach (AdventureLevelButtonControl b in Find("World" + world + "LevelsPanel(Clone)").GetComponentsInChildren<AdventureLevelButtonControl>())
			if (b.levelID == id) return b.gameObject;
		return null;
	}

	/// <summary>
	/// Walks from the title through the adventure button into one world's levels panel, waiting a
	/// second after each tap.
	/// </summary>
	void OpenWorld(string worldButton) {
		Menu();
		Tap("TapToStartButton(Clone)");
		Run(1f);
		Tap("AdventureButton(Clone)");
		Run(1f);
		Tap(worldButton);
		Run(1f);
	}

	[Fact]
	public void Adventure_AnOpenLevelIsAskedToLoadAndTheUnpaidAnswerReturnsToTheMenu() {
		Scenes.Install();
		// World1_2 is opened only by its save key. Tapping it sends purchaseUnlockLevel, and with
		// no payment answer the expected loads end back at MainMenu.
		SaveData.SetBool("World1_2", true);
		OpenWorld("World1Button(Clone)");
		Assert.True(In("World1LevelsPanel(Clone)"));
		Assert.True(EngineHost.Tap(Level(1, 2)));
		Run(0.6f);
		Assert.Contains("purchaseUnlockLevel(World1_2)", EngineHost.androidCalls);
		Run(3f);
		// loads starts with the MainMenu scene that Menu loaded.
		Assert.Equal(new[] { "MainMenu", "World1_2", "MainMenu" }, loads);
		Assert.Empty(EngineHost.errors);
	}
}

public class AdventureLockTests : MenuTest {
	[Fact]
	public void OnAFreshSaveOnlyWorld1Level1IsOpenAndLockedButtonsOnlyPlayTheErrorSound() {
		Menu();
		Assert.Null(GameObject.Find("World2Button(Clone)"));
		// A fresh save is expected to give two locked world buttons, three locked boss buttons and
		// a single open level button in World1's panel.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(LockedWorldButton)).Length);
		Assert.Single(Find("World1LevelsPanel(Clone)").GetComponentsInChildren<AdventureLevelButtonControl>());
		Assert.Equal(3, Object.FindObjectsOfType(typeof(BossLevelButtonLocked)).Length);
		// Here the X button leaves the title screen, where OpenWorld taps TapToStart instead.
		EngineHost.PressButton("X");
		Run(1f);
		Tap("AdventureButton(Clone)");
		Run(1f);
		// Three taps land on locked buttons: the locked world, then a locked level and a locked
		// boss inside world 1. They must give exactly three ButtonError clips and no load beyond
		// the menu.
		Tap("LockedWorldButton(Clone)");
		Tap("World1Button(Clone)");
		Run(1f);
		Tap("World1LevelsPanel(Clone)/AdventureLevelLockedButton(Clone)");
		Tap("World1LevelsPanel(Clone)/BossLevelLockedButton(Clone)");
		Run(1f);
		Assert.Equal(3, EngineHost.playedClips.FindAll(c => c.StartsWith("ButtonError")).Count);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}

	[Fact]
	public void SavedKeysOpenWorldsLevelsAndBossesAndWorld1_1GoesThroughTheIntro() {
		// World2_1 opens the second world and World2_4 gives its panel a second level button.
		// BossLevel_2 opens world 2's boss, while world 3's boss stays locked.
		SaveData.SetBool("World2_1", true);
		SaveData.SetBool("World2_4", true);
		SaveData.SetBool("BossLevel_2", true);
		Menu();
		Assert.NotNull(GameObject.Find("World2Button(Clone)"));
		Assert.Equal(2, Find("World2LevelsPanel(Clone)").GetComponentsInChildren<AdventureLevelButtonControl>().Length);
		Assert.NotNull(Find("World2LevelsPanel(Clone)").GetComponentInChildren<BossLevelButton>());
		Assert.Null(Find("World3LevelsPanel(Clone)").GetComponentInChildren<BossLevelButton>());
		EngineHost.PressButton("X");
		Run(1f);
		Tap("AdventureButton(Clone)");
		Run(1f);
		Tap("World2Button(Clone)");
		Run(1f);
		Tap("World2LevelsPanel(Clone)/BossLevelButton(Clone)");
		Run(0.6f);
		Assert.Contains("BossLevel_2", loads);

		// Menu loads again for the second half. The last load after tapping World1's only open
		// level must be Intro rather than the level itself.
		Menu();
		EngineHost.PressButton("X");
		Run(1f);
		Tap("AdventureButton(Clone)");
		Run(1f);
		Tap("World1Button(Clone)");
		Run(1f);
		Tap("World1LevelsPanel(Clone)/AdventureLevelButton(Clone)");
		Run(0.6f);
		Assert.Equal("Intro", loads[loads.Count - 1]);
	}

	[Fact]
	public void ALevelTileShowsItsSavedVillagersAndChest() {
		// Villagers 0 and 2 are saved, yet the tile must show Villager0 and Villager1 and hide
		// Villager2. The marks therefore follow how many villagers are saved (two), not which
		// indexes.
		SaveData.SetBool("Found_World1_Level_1_Villager_0", true);
		SaveData.SetBool("Found_World1_Level_1_Villager_2", true);
		SaveData.SetBool("FoundChest_World1_1", true);
		Menu();
		GameObject tile = Find("World1LevelsPanel(Clone)/AdventureLevelButton(Clone)");
		Assert.True(tile.transform.Find("Villager0").GetComponent<MeshRenderer>().enabled);
		Assert.True(tile.transform.Find("Villager1").GetComponent<MeshRenderer>().enabled);
		Assert.False(tile.transform.Find("Villager2").GetComponent<MeshRenderer>().enabled);
		Assert.True(tile.transform.Find("Chest").GetComponent<MeshRenderer>().enabled);
		Assert.Equal("1", tile.transform.Find("LevelNumber").GetComponent<SpriteText>().Text);
	}
}
