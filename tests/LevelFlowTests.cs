/*
 * Drives World1_2 and the other levels through the end-of-level score screen, pause, level unlock
 * and sound, recording each scene the host starts to load. LevelFlowTest's helpers each act and
 * then step the engine a little, so triggers at the new state fire before the next assertion. The
 * score tests follow the panel's timed sequence step by step: villagers, then chest, then coins
 * and buttons. The pause and score-screen tests compare the whole list of loads, starting with the
 * test's own first Load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The level's GUI tests share these steps (World1_2's layout is in example/LevelScene.cs).
public abstract class LevelFlowTest : GameTest {
	/// <summary>
	/// Every scene name the host starts loading is appended here, the first Load included, which is
	/// why expected lists begin with World1_2.
	/// </summary>
	protected readonly List<string> loads = new List<string>();

	protected LevelFlowTest() {
		// The base constructor's Reset has already run, so the hook set here stays in place for
		// the whole test.
		EngineHost.onSceneLoading = loads.Add;
	}

	protected static GameManager Game { get { return GameManager.Instance; } }

	// Opens a level as the editor's play button would and waits out the start-up camera move.
	protected static void Load(string level = "World1_2") {
		EngineHost.LoadScene(level);
		Run(1.1f);
	}

	/// <summary>
	/// Zeroing the controller's force keeps speed from before the teleport from carrying the player
	/// off the spot; y 1 is the ground height in these levels. The 0.1 s run lets triggers at the
	/// new place fire.
	/// </summary>
	protected static void At(float x, float y = 1) {
		Game.player.position = new Vector3(x, y, 0);
		Game.player.GetComponent<CharacterController2D>().SetForce(Vector2.zero);
		Run(0.1f);
	}

	protected static GameObject Find(string name) {
		GameObject g = GameObject.Find(name);
		// Fails with the missing name instead of returning null, so callers can chain
		// GetComponent.
		Assert.True(g != null, "no " + name);
		return g;
	}

	protected static void Tap(string name) {
		// EngineHost.Tap reports whether the object could be tapped; false fails the test.
		Assert.True(EngineHost.Tap(Find(name)), "can't tap " + name);
		Run(0.1f);
	}

	protected static void Press(string button, float seconds = 0.1f) {
		EngineHost.PressButton(button);
		Run(seconds);
	}

	/// <summary>
	/// Find makes a missing panel fail the test instead of reading as not brought in.
	/// </summary>
	protected static bool In(string panel) { return EngineHost.IsBroughtIn(Find(panel)); }

	// The children of root named name, in order.
	protected static List<Transform> Parts(string root, string name) {
		Transform t = Find(root).transform;
		List<Transform> l = new List<Transform>();
		// Only direct children are checked, by exact name, so clones of one prefab keep their
		// sibling order.
		for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == name) l.Add(t.GetChild(i));
		return l;
	}

	// Which of root's icons named icon show, in order: "110" is the first two of three.
	protected static string Icons(string root, string icon) {
		string s = "";
		// An icon counts as shown when its MeshRenderer is enabled; no matching child gives an
		// empty string.
		foreach (Transform t in Parts(root, icon)) s += t.GetComponent<MeshRenderer>().enabled ? "1" : "0";
		return s;
	}

	// Runs through the end of the level; the score sequence takes 2.25 s without villagers or chest found.
	protected static void End(float seconds = 3) {
		// From x 112 the held right axis carries the player out of the level. The axis is released
		// afterwards so it does not leak into later steps.
		At(112);
		EngineHost.SetAxis("Horizontal", 1);
		Run(seconds);
		EngineHost.SetAxis("Horizontal", 0);
	}
}

// The end of a level and its score screen, pause, music and sound, the level-unlock check.
public class LevelFlowTests : LevelFlowTest {
	[Fact]
	public void EndOfLevel_SavesAndShowsVillagersChestAndCoinsInTurn() {
		Load();
		// Opens the chest at 90.5, frees villager 0 at 94.5 and picks up the six coins at 7.5
		// before running to the end.
		At(90.5f);
		Press("Action", 0.5f);
		At(94.5f);
		Press("Action", 0.5f);
		At(7.5f);
		End(1.5f);
		Assert.True(SaveData.GetBool("Found_World1_Level_2_Villager_0") && SaveData.GetBool("FoundChest_World1_2"));
		Assert.True(Game.goldCount >= 6);
		// Within 1.5 s of the end the flags and gold are already saved.
		Assert.Equal(Game.goldCount, SaveData.GetInt("SavedGoldCount"));
		Assert.True(In("BlackPanelScore(Clone)") && In("InGameScorePanel(Clone)"));
		List<Transform> villagers = Parts("InGameScorePanel(Clone)", "Villager(Clone)"), marks = Parts("InGameScorePanel(Clone)", "QuestionMark(Clone)");
		// The found villager slides 100 units down onto its window point and has arrived 0.8 s
		// later. Then the first question mark starts the same slide, while the second already sits
		// at its point.
		Vector3 window = Find("InGameScorePanel(Clone)/_Points/Window_0_Point").transform.position, up = new Vector3(0, 100, 0);
		Assert.Equal(window + up, villagers[0].position);
		Assert.Equal("Ana", Find("InGameScorePanel(Clone)/VillagerName_0").GetComponent<SpriteText>().Text);
		Run(0.8f);
		Assert.Equal(window, villagers[0].position);
		Assert.Equal(window + up, marks[0].position);
		Assert.Equal(Find("InGameScorePanel(Clone)/_Points/Window_1_Point").transform.position, marks[1].position);
		Run(0.8f);
		// The chest shows next, and 1.3 s after that the coins panel and buttons come in.
		Assert.Equal(Find("ChestPoint").transform.position, Find("ScoreChest(Clone)").transform.position);
		Assert.False(In("CoinsPanel(Clone)"));
		Run(1.3f);
		Assert.True(In("CoinsPanel(Clone)") && In("ScoreButtonsPanel(Clone)"));
		Assert.Equal(Game.goldCount.ToString(), Find("TotalCoins").GetComponent<SpriteText>().Text);
		Assert.Equal(GuiManager.GuiState.Ending, GuiManager.Instance.guiState);
		// The score screen leaves the GUI in Ending with controller buttons enabled.
		Assert.True(GuiManager.Instance.canUseControllerButtons);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void EndOfLevel_TheCardHintComesOnceWhenTheGoldBuysACard() {
		// 1494 plus the six coins at x 7.5 makes 1500 gold by the end.
		SaveData.SetInt("SavedGoldCount", 1494);
		Load();
		At(7.5f);
		End(1.5f);
		// The hint stands in for the score panel until its button is tapped, and its flag is saved
		// as it shows.
		Assert.True(In("CardInformationPanel(Clone)"));
		Assert.True(SaveData.GetBool("ShowedInGameCardInformation"));
		Assert.False(In("InGameScorePanel(Clone)"));
		Tap("CardInformationButton");
		Assert.False(In("CardInformationPanel(Clone)"));
		Run(1.1f);
		Assert.True(In("InGameScorePanel(Clone)"));

		// Marked paid so the SpellAttack restart reloads World1_2 for a second run, where the
		// saved flag keeps the hint away.
		EngineHost.MarkLevelPaid("World1_2");
		Run(1.5f);
		Press("SpellAttack", 2.5f);
		Assert.Equal(new[] { "World1_2", "World1_2" }, loads);
		End(1.5f);
		Assert.False(In("CardInformationPanel(Clone)"));
		Assert.True(In("InGameScorePanel(Clone)"));
	}

	[Fact]
	public void EndOfLevel_NoCardHintOnceACardIsOwned() {
		SaveData.SetInt("SavedGoldCount", 3000);
		// A card already owned stops the hint even with 3000 gold.
		SaveData.SetInt("CurrentCardCount", 1);
		Load();
		End(1.5f);
		Assert.True(In("InGameScorePanel(Clone)"));
		Assert.False(In("CardInformationPanel(Clone)"));
	}

	[Fact]
	public void ScoreScreen_NextLevelByTouchLoadsTheNextLevel() {
		EngineHost.MarkLevelPaid("World1_3");
		Load();
		// Of three taps, one before the end and two on the score screen, only one World1_3 load
		// results.
		Tap("NextLevelButton(Clone)");
		End();
		Tap("NextLevelButton(Clone)");
		Tap("NextLevelButton(Clone)");
		Assert.Equal(GuiManager.GuiState.Loading, GuiManager.Instance.guiState);
		Assert.True(In("FadeToBlackPanel(Clone)"));
		Run(1);
		Assert.Equal(new[] { "World1_2", "World1_3" }, loads);
		// The unlock purchase call is made for the level being entered, and levelID becomes 3.
		Assert.Equal(new[] { "purchaseUnlockLevel(World1_3)" }, EngineHost.androidCalls.FindAll(c => c.StartsWith("purchase")));
		Assert.Equal(3, Game.levelID);
		Assert.Equal(GuiManager.GuiState.Running, GuiManager.Instance.guiState);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ScoreScreen_ControllerRestartsOrGoesToTheMainMenuAndTouchToo() {
		// On the score screen SpellAttack restarts and Action goes to the menu; the touch buttons
		// do the same, so the loads run World1_2, World1_2, MainMenu twice.
		EngineHost.MarkLevelPaid("World1_2");
		Load();
		End();
		Press("SpellAttack", 1);
		End();
		Press("Action", 1);
		Load();
		End();
		Tap("ScoreRestartButton(Clone)");
		Run(1);
		End();
		Tap("MainMenuButton(Clone)");
		Run(1);
		Assert.Equal(new[] { "World1_2", "World1_2", "MainMenu", "World1_2", "World1_2", "MainMenu" }, loads);
	}

	[Fact]
	public void Pause_ByButtonEscapeOrLostFocusAndResume() {
		Load();
		Tap("PauseButton(Clone)");
		// timeScale 0 stops the player: a held axis leaves its position unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.True(In("PauseMenuPanel(Clone)") && In("BlackPanel(Clone)"));
		Assert.Equal("- LEVEL  2 -", Find("LevelName(Clone)").GetComponent<SpriteText>().Text);
		Vector3 p = Game.player.position;
		EngineHost.SetAxis("Horizontal", 1);
		Run(0.5f);
		Assert.Equal(p, Game.player.position);
		Tap("ResumeButton(Clone)");
		Assert.Equal(1, Time.timeScale);
		Assert.False(In("PauseMenuPanel(Clone)"));
		// Escape toggles: the first press pauses, the second resumes.
		Press("Escape");
		Assert.Equal(GuiManager.GuiState.Pausing, GuiManager.Instance.guiState);
		Press("Escape");
		Assert.Equal(1, Time.timeScale);
		// Losing focus pauses; regaining it leaves the game paused with the menu in.
		EngineHost.SendToAll("OnApplicationFocus", false);
		Assert.Equal(0, Time.timeScale);
		EngineHost.SendToAll("OnApplicationFocus", true);
		Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(In("PauseMenuPanel(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Pause_RestartAndQuitFromThePauseMenu() {
		EngineHost.MarkLevelPaid("World1_2");
		Load();
		// The first restart tap, made with no pause menu in, adds no load; only the tap after
		// Escape reloads, with timeScale back at 1.
		Tap("RestartButton(Clone)");
		Press("Escape");
		Tap("RestartButton(Clone)");
		Assert.Equal(1, Time.timeScale);
		Run(1.1f);
		Press("Escape");
		Tap("QuitButton(Clone)");
		Run(1);
		Assert.Equal(new[] { "World1_2", "World1_2", "MainMenu" }, loads);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Pause_AGamepadFocusesResumeThenMovesDownAndQuits() {
		// With a gamepad, two down moves, each a push and a release of the vertical axis, load
		// nothing; Fire1 then quits to MainMenu.
		EngineHost.joystickNames = new[] { "Gamepad" };
		Load();
		Press("Escape");
		for (int i = 0; i < 2; i++) {
			EngineHost.SetAxis("Vertical", -1);
			Run(0.1f);
			EngineHost.SetAxis("Vertical", 0);
			Run(0.1f);
		}
		Assert.Equal(new[] { "World1_2" }, loads);
		Press("Fire1", 1);
		Assert.Equal(new[] { "World1_2", "MainMenu" }, loads);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void UnlockCheck_AnUnpaidNextLevelReturnsToTheMainMenu() {
		Load();
		End();
		// World1_3 is unpaid: the button loads it and asks for the unlock purchase, the check
		// returns to MainMenu, and World1_3's save flag is still set.
		Tap("NextLevelButton(Clone)");
		Run(1.5f);
		Assert.Equal(new[] { "World1_2", "World1_3", "MainMenu" }, loads);
		Assert.Contains("purchaseUnlockLevel(World1_3)", EngineHost.androidCalls);
		Assert.True(SaveData.GetBool("World1_3"));
	}

	[Fact]
	public void Sound_MusicPerWorldAtTheSavedVolumeDipsAtTheEnd() {
		SaveData.SetFloat("MasterMusicVolume", 0.5f, true);
		EngineHost.MarkLevelPaid("World1_2");
		EngineHost.MarkLevelPaid("World2_1");
		Load();
		AudioSource music = Find("_PlayMainTheme").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		// The theme starts looping at the saved 0.5, read from the prefs at level start.
		Assert.Equal(new[] { "World_1_Theme:0.5" }, EngineHost.playedClips.FindAll(c => c.Contains("Theme")));
		End(0.5f);
		// At the end the music dips to 0.35 and is back at 0.5 2.5 s later.
		Assert.Equal(0.35f, music.volume);
		Run(2.5f);
		Assert.Equal(0.5f, music.volume);
		Press("SpellAttack", 1.5f);
		// The restart keeps the same AudioSource and starts no new theme. A World2 level swaps its
		// clip, and the main menu destroys it.
		Assert.Same(music, Find("_PlayMainTheme").GetComponent<AudioSource>());
		Assert.Single(EngineHost.playedClips.FindAll(c => c.Contains("Theme")));
		Game.LoadLevelWithName("World2_1");
		Run(1);
		Assert.Equal("World_2_Theme", music.clip.name);
		Game.LoadMainMenu();
		Run(1);
		Assert.True(music == null);
	}

	[Fact]
	public void Sound_EffectsFollowTheSavedSettingAndVoiceOversSpeak() {
		SaveData.SetFloat("MasterSfxVolume", 0, true);
		Load();
		At(7);
		// Clips are logged as name:volume, so :0 shows effects playing at the saved volume of 0.
		Assert.Contains("CollectGold:0", EngineHost.playedClips);
		At(94.5f);
		Press("Action", 0.2f);
		// The voice-over is not heard within 0.2 s of the press, but is heard by 0.7 s.
		Assert.DoesNotContain("VO_VillagerFound:0", EngineHost.playedClips);
		Run(0.5f);
		Assert.Contains("VO_VillagerFound:0", EngineHost.playedClips);

		SaveData.SetFloat("MasterSfxVolume", 1, true);
		// The new volume of 1 is saved by Restart and heard on the hit at x 0.5.
		Restart();
		Load();
		At(0.5f);
		Run(2.2f);
		Assert.Contains("VO_CharacterRip:1", EngineHost.playedClips);
		Assert.Contains("PlayerGetHit:1", EngineHost.playedClips);
	}
}
