/*
 * Checks the HUD against the save data at level start and then during play in World1_2. Each check
 * reads icons through LevelFlowTest's Icons, which turns a root's icons into a string with 1 for
 * shown and 0 for hidden, in child order. Coin counts and labels are read through Text. Between
 * checks the tests teleport the player with At to set off pickups and hazards. Boss and time
 * levels are loaded too, to check which roots and panels they leave out.
 */
using UnityEngine;
using Xunit;

// The level's start (MasterManagerInstantiater, its managers, the score manager) and the HUD following the game.
public class HudTests : LevelFlowTest {
	/// <summary>
	/// Find fails the test on a missing object, so Text never reads from null; the object must
	/// carry a SpriteText.
	/// </summary>
	static string Text(string name) { return Find(name).GetComponent<SpriteText>().Text; }

	[Fact]
	public void LevelStart_TheManagersComeAndTheHudShowsLivesManaKeyVillagersChestAndCoins() {
		Load();
		// By the time Load returns, the instantiater object must no longer be found.
		Assert.Null(GameObject.Find("MasterManagerInstantiater"));
		// Each manager only has to exist: Find asserts on a missing one, so the loop needs no
		// Assert of its own.
		foreach (string m in new[] { "PoolManager", "DropItemCollection", "HiddenPlacesManager", "CameraBoundsManager", "AudioManager", "GuiManager",
			"ControlButtonManager", "CheckForControllers", "VoiceOverManager", "AchievementManager", "GA_EventManager", "IAPManager", "AdManager", "InGameScoreManager" })
			Find(m + "(Clone)");
		// Three hearts shown, three empty mana slots shown and no full ones, no key, three caged
		// villagers and none freed.
		Assert.Equal("111", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
		Assert.Equal("111", Icons("MANA_ICON_ROOT", "ManaIconEmpty(Clone)"));
		Assert.Equal("000", Icons("MANA_ICON_ROOT", "ManaIcon(Clone)"));
		Assert.Equal("0", Icons("GUI_ROOT", "KeyIcon(Clone)"));
		Assert.Equal("111", Icons("VILLAGERS_ROOT", "VillagerInCageIcon(Clone)"));
		Assert.Equal("000", Icons("VILLAGERS_ROOT", "VillagerIcon(Clone)"));
		// Joining the empty and full chest strings gives "10": the one empty icon shown, the one
		// full icon hidden.
		Assert.Equal("10", Icons("CHEST_ROOT", "ChestEmptyIcon(Clone)") + Icons("CHEST_ROOT", "ChestIcon(Clone)"));
		Assert.Equal("0", Text("CoinText(Clone)"));
		Assert.NotNull(Find("GUI_ROOT/PauseButton(Clone)"));
		Assert.Equal("Level 2", Text("ScoreLevelName"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void LevelStart_CardPerksAddAHeartAndAFullManaSlot() {
		// These flags must be in the save before Load, since the HUD is built from them at level
		// start.
		SaveData.SetBool("ExtraOneTimeLife", true);
		SaveData.SetBool("ExtraMana", true);
		SaveData.SetBool("FullManaOnStartup", true);
		Load();
		Assert.Equal("1", Icons("LIFE_ICON_ROOT", "LifeIconExtra(Clone)"));
		// With ExtraMana there are four mana icons, all full because of FullManaOnStartup.
		Assert.Equal("1111", Icons("MANA_ICON_ROOT", "ManaIcon(Clone)"));
		// x 0.5 is where the player takes a hit; the extra heart goes first and the three normal
		// hearts stay.
		At(0.5f);
		Assert.Equal("0", Icons("LIFE_ICON_ROOT", "LifeIconExtra(Clone)"));
		Assert.Equal("111", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
	}

	[Fact]
	public void LevelStart_SavedVillagersChestAndGoldShow() {
		SaveData.SetBool("Found_World1_Level_2_Villager_1", true);
		SaveData.SetBool("FoundChest_World1_2", true);
		SaveData.SetInt("SavedGoldCount", 40);
		Load();
		// Only villager 1 is saved, yet the first icon lights: the icons fill from the left by how
		// many are found.
		Assert.Equal("100", Icons("VILLAGERS_ROOT", "VillagerIcon(Clone)"));
		Assert.Equal("01", Icons("CHEST_ROOT", "ChestEmptyIcon(Clone)") + Icons("CHEST_ROOT", "ChestIcon(Clone)"));
		Assert.Equal("40", Text("CoinText(Clone)"));
		// The coins at x 7.5 add six, so 40 becomes 46.
		At(7.5f);
		Assert.Equal("46", Text("CoinText(Clone)"));
		// Before the level ends, the saved villager 1 already sits at its window point in the
		// score panel and the saved chest at ChestPoint.
		Assert.Equal(Find("InGameScorePanel(Clone)/_Points/Window_1_Point").transform.position, Parts("InGameScorePanel(Clone)", "Villager(Clone)")[1].position);
		Assert.Equal(Find("ChestPoint").transform.position, Find("ScoreChest(Clone)").transform.position);
	}

	[Fact]
	public void LevelStart_BossAndTimeLevelsHaveTheirOwnHud() {
		// BossLevel_1 keeps hearts, key and coins but has no villagers, chest, score manager or
		// sack, and plays its own theme.
		Load("BossLevel_1");
		Assert.Equal("111", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
		Assert.Equal("0", Icons("GUI_ROOT", "KeyIcon(Clone)"));
		Assert.NotNull(Find("COIN_ROOT"));
		foreach (string none in new[] { "VILLAGERS_ROOT", "CHEST_ROOT", "SavedPanel(Clone)", "InGameScoreManager(Clone)", "SackIcon(Clone)" })
			Assert.Null(GameObject.Find(none));
		Assert.Equal("BossLevelTheme", Find("_PlayMainTheme").GetComponent<AudioSource>().clip.name);

		// TimeLevel_1 drops key, villagers, chest and coins, shows a sack counter at 30 and the
		// challenge objects, and plays World 1's theme.
		Load("TimeLevel_1");
		Assert.Equal("111", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
		foreach (string none in new[] { "KeyIcon(Clone)", "VILLAGERS_ROOT", "CHEST_ROOT", "COIN_ROOT", "InGameScoreManager(Clone)" })
			Assert.Null(GameObject.Find(none));
		Assert.Equal("30", Text("SackIcon(Clone)/SackCounter"));
		Assert.NotNull(Find("ChallengeCounter(Clone)"));
		Assert.NotNull(Find("ChallengeGameScoreManager(Clone)"));
		Assert.Equal("World_1_Theme", Find("_PlayMainTheme").GetComponent<AudioSource>().clip.name);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Hud_FollowsLivesManaKeyVillagersChestAndGold() {
		Load();
		// The hit at x 0.5 hides one heart; standing at x 2.5 shows it again.
		At(0.5f);
		Assert.Equal("110", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
		At(2.5f);
		Assert.Equal("111", Icons("LIFE_ICON_ROOT", "LifeIcon(Clone)"));
		// x 9.5 fills the three mana slots, and a spell cast at x 59 then empties one.
		At(9.5f);
		Assert.Equal("111", Icons("MANA_ICON_ROOT", "ManaIcon(Clone)"));
		At(59);
		Press("SpellAttack", 0.5f);
		Assert.Equal("110", Icons("MANA_ICON_ROOT", "ManaIcon(Clone)"));
		At(7.5f);
		Assert.Equal("6", Text("CoinText(Clone)"));
		// The key is picked up at x 11; at the key door near x 72.5 its icon is hidden again after
		// the extra half second.
		At(11);
		Assert.Equal("1", Icons("GUI_ROOT", "KeyIcon(Clone)"));
		At(72.5f);
		Run(0.5f);
		Assert.Equal("0", Icons("GUI_ROOT", "KeyIcon(Clone)"));
		At(90.5f);
		// Action at x 90.5 opens the chest and at x 94.5 frees the first villager, which moves one
		// icon from caged to freed.
		Press("Action", 0.5f);
		Assert.Equal("01", Icons("CHEST_ROOT", "ChestEmptyIcon(Clone)") + Icons("CHEST_ROOT", "ChestIcon(Clone)"));
		At(94.5f);
		Press("Action", 0.3f);
		Assert.Equal("100", Icons("VILLAGERS_ROOT", "VillagerIcon(Clone)"));
		Assert.Equal("011", Icons("VILLAGERS_ROOT", "VillagerInCageIcon(Clone)"));
		// SavedPanel comes in on the rescue and is gone 1.6 s later.
		Assert.True(In("SavedPanel(Clone)"));
		Run(1.6f);
		Assert.False(In("SavedPanel(Clone)"));
		Assert.Empty(EngineHost.errors);
	}
}
