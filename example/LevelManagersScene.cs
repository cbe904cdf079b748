// The level's managers, GUI and controls: MasterManagerInstantiater with its manager prefabs (pools, drops, hidden
// places, camera bounds, audio, music, GuiManager with the HUD, pause, configure and black panels, the touch buttons,
// the controller check, voice-overs, services), the score managers it loads from Resources; the tutorial signs.
using System;
using UnityEngine;

public static partial class Scenes {
	static void LevelManagers() {
		new GameObject("CamerasContainer").tag = "CamerasContainer";
		// Caps the level at sixty frames per second.
		new GameObject("TargetFrameRate").AddComponent<TargetFrameRate>().target = 60;
		MasterManagerInstantiater m = new GameObject("MasterManagerInstantiater").AddComponent<MasterManagerInstantiater>();
		// Each manager prefab below is only built and assigned to MasterManagerInstantiater here;
		// when each is instantiated is left to that component.
		m.poolManager = Pools();
		m.dropItemManager = Drops();
		m.hiddenPlacesManager = MenuPrefab("HiddenPlacesManager", null, typeof(HiddenPlacesManager));
		m.cameraBoundsManager = MenuPrefab("CameraBoundsManager", null, typeof(CameraBoundsManager));
		m.audioManager = MenuPrefab("AudioManager", null, typeof(AudioManager));
		m.playMusic = MenuPrefab("PlayMainTheme", null, typeof(AudioSource), typeof(PlayMainTheme));
		// The theme's AudioSource loops but does not start on its own, so PlayMainTheme decides
		// when the music begins.
		m.playMusic.GetComponent<AudioSource>().loop = true;
		m.playMusic.GetComponent<AudioSource>().playOnAwake = false;
		m.guiManager = Gui();
		m.controlButtonManager = TouchButtons();
		m.checkForController = MenuPrefab("CheckForControllers", null, typeof(CheckForControllers));
		// The prefab is assigned to the master instantiater and its VoiceOverManager is read back
		// in one statement, so the clips below land on the prefab's component.
		VoiceOverManager vo = (m.voiceOverManager = MenuPrefab("VoiceOverManager", null, typeof(VoiceOverManager))).GetComponent<VoiceOverManager>();
		vo.villagerFound = Sfx("VO_VillagerFound");
		vo.characterRip = Sfx("VO_CharacterRip");
		vo.timeOut = Sfx("VO_TimeOut");
		// Writes indexes 0 to 2 with clips VO_BossDefeated_1 to VO_BossDefeated_3, one per boss.
		// The bossDefeated array must already hold at least three slots or this throws.
		for (int i = 0; i < 3; i++) vo.bossDefeated[i] = Sfx("VO_BossDefeated_" + (i + 1));
		m.achievementManager = MenuPrefab("AchievementManager", null, typeof(AchievementManager));
		m.GA_EventManager = MenuPrefab("GA_EventManager", null, typeof(GA_EventManager));
		m.IAPManager = MenuPrefab("IAPManager", null, typeof(IAPManager));
		m.adManager = MenuPrefab("AdManager", null, typeof(AdManager));
		// One set of three buttons, restart, main menu and next level (letters X, B and A), is
		// shared by both score managers. Each manager reads them by index 0, 1 and 2, so this
		// order must be kept.
		GameObject[] buttons = { ScoreButton("ScoreRestartButton", typeof(RestartButtonControl), "X"),
			ScoreButton("MainMenuButton", typeof(MainMenuButtonControl), "B"), ScoreButton("NextLevelButton", typeof(NextLevelButtonControl), "A") };
		// Registered under names rather than assigned to a field, so the score managers are looked
		// up by these paths when a level needs them.
		EngineHost.RegisterResource("Gui/InGameScoreManager", ScoreManager(buttons));
		EngineHost.RegisterResource("Gui/ChallengeGameScoreManager", ChallengeScore(buttons));
	}

	static GameObject Pools() {
		PoolManager pool = MenuPrefab("PoolManager", null, typeof(PoolManager)).GetComponent<PoolManager>();
		// Each name serves as the prefab's name, its animation clip's name and its pool key.
		// Adding an effect here gives it all three.
		string[] fx = { "CollectCoinFX", "CollectKey", "PlayetGetHit", "SpellEnemyHit", "HitFX", "BreakFX", "BomberBombFX" };
		pool.poolObjects = new PoolManager.PoolObject[fx.Length];
		for (int i = 0; i < fx.Length; i++) {
			GameObject p = EngineHost.Prefab(fx[i]);
			Anim(p, Clip(fx[i], 4));
			p.AddComponent<PlaySpriteFxAnimation>();
			Art(p);
			// Three instances of each effect are pooled.
			pool.poolObjects[i] = new PoolManager.PoolObject { name = fx[i], count = 3, prefab = p };
		}
		return pool.gameObject;
	}

	static GameObject Drops() {
		DropItemCollection drops = MenuPrefab("DropItemCollection", null, typeof(DropItemCollection)).GetComponent<DropItemCollection>();
		// Each drop prefab is built once and the same instance is shared by every list below.
		GameObject g1 = Gold(1, true), g5 = Gold(5, true), mana = Mana(true), life = Life(true);
		drops.golds = new[] { g1, g5 };
		drops.mana = mana;
		drops.life = life;
		drops.fullRandom = new[] { g1, g5, mana, life };
		drops.randomGoldAndLife = new[] { g1, life };
		// The updated lists repeat one item, so a random pick from randomGoldAndLifeUpdated always
		// gives life, and from randomGoldAndManaUpdated always gives mana.
		drops.randomGoldAndLifeUpdated = new[] { life, life };
		drops.randomGoldAndMana = new[] { g1, mana };
		drops.randomGoldAndManaUpdated = new[] { mana, mana };
		// Chest drops come from this pair, the five-coin gold and life.
		drops.chestSpesific = new[] { g5, life };
		return drops.gameObject;
	}

	// GuiManager with its camera, EZ GUI manager and the prefabs it places: HUD icons, coins, pause button and menu,
	// configure panel, saved panel, black and fade panels, the time levels' sack and counter.
	static GameObject Gui() {
		GuiManager g = MenuPrefab("GuiManager", null, typeof(GuiManager)).GetComponent<GuiManager>();
		(g.cam = MenuPrefab("GuiCamera", null, typeof(Camera))).tag = "GuiCamera";
		// The GUI manager prefab carries the ray camera setter and the gamepad and compass
		// components together, so they all live on one object.
		g.ezguiManager = MenuPrefab("UIManager", null, typeof(UIManager), typeof(EzGuiSetRayCamera), typeof(UIGamepadManager), typeof(UIGamePadCompassEnabler));
		g.lifeIconSolid = Icon("LifeIcon");
		g.lifeIconEmpty = Icon("LifeIconEmpty");
		g.lifeIconExtra = Icon("LifeIconExtra");
		g.manaIconSolid = Icon("ManaIcon");
		g.manaIconEmpty = Icon("ManaIconEmpty");
		g.key = Icon("KeyIcon");
		g.villagerIcon = Icon("VillagerIcon");
		g.villagerWithCageIcon = Icon("VillagerInCageIcon");
		g.chestEmpty = Icon("ChestEmptyIcon");
		g.chest = Icon("ChestIcon");
		g.coinIcon = Icon("CoinIcon");
		g.coinText = MenuText("CoinText", "", null, typeof(InGameCoinText), typeof(SpriteTextSnap));
		g.pauseIcon = MenuButton("PauseButton", typeof(PauseButtonControl));
		// The sack icon doubles as the parent of the SackCounter text, so the icon and counter
		// show and hide together.
		g.sackIconAndCounter = Icon("SackIcon");
		MenuText("SackCounter", "", g.sackIconAndCounter, typeof(SackCounter));
		g.challangeCounter = MenuText("ChallengeCounter", "", null, typeof(ChallengeModeCounter));
		g.savedPanel = MenuPanel("SavedPanel", typeof(SavedPanel));
		MenuText("SavedText", "Saved!", g.savedPanel);
		g.pauseMenuPanel = MenuPanel("PauseMenuPanel", typeof(PauseMenuPanelControl));
		g.levelName = MenuText("LevelName", "", null, typeof(LevelNameText));
		(g.resumeButton = MenuButton("ResumeButton", typeof(ResumeButtonControl))).AddComponent<ResumeButtonFocus>();
		g.restartButton = MenuButton("RestartButton", typeof(RestartControlButton));
		(g.quitButton = MenuButton("QuitButton", typeof(QuitButtonControl))).AddComponent<QuitButtonCompassEdit>();
		g.controlsButton = MenuButton("ControlsButton", typeof(ConfigureButtonsControl));
		MenuText("ControlsText", "Controls", g.controlsButton);
		g.configurePanel = MenuPanel("ConfigurePanel", typeof(ConfigureButtonsPanelControl));
		g.confirmButton = MenuButton("ConfirmButton", typeof(ConfirmButtonControl));
		g.resetButton = MenuButton("ResetButton", typeof(ResetButtonControl));
		g.blackPanel = MenuPanel("BlackPanel", typeof(BlackPanelControl));
		g.fadeToBlack = MenuPanel("FadeToBlackPanel", typeof(FadeToBlackPanelControl));
		g.loadingText = MenuText("LoadingText", "Loading...", null);
		return g.gameObject;
	}

	// ControlButtonManager with the touch buttons (as the main menu's, but a prefab).
	static GameObject TouchButtons() {
		// ControlButtons fills the ControlButtonManager prefab with the touch buttons and returns
		// it.
		return ControlButtons(MenuPrefab("ControlButtonManager", null, typeof(ControlButtonManager)));
	}

	// The end-of-level screen: score panel with its points (villager windows, chest, coins), villager names and level
	// name, the dim panel, the marks, the coins panel, the buttons and the card hint.
	static GameObject ScoreManager(GameObject[] buttons) {
		InGameScoreManager s = MenuPrefab("InGameScoreManager", null, typeof(InGameScoreManager)).GetComponent<InGameScoreManager>();
		// The panel and its child _Points root are declared together; the named points under
		// _Points are anchors for the score items.
		GameObject panel = s.inGameScorePanel = MenuPanel("InGameScorePanel", null), points = Go("_Points", panel, 0, 0);
		Go("ChestPoint", points, 3, -1);
		Go("CoinsPoint", points, 0, -2);
		for (int i = 0; i < 3; i++) {
			// Window points sit at x -3, 0 and 3 (3 * i - 3) at y 1. Each villager name text gets
			// the matching id 0, 1 or 2.
			Go("Window_" + i + "_Point", points, 3 * i - 3, 1);
			// The id ties the name text to the same villager slot as its window.
			MenuText("VillagerName_" + i, "", panel, typeof(VillagerNameScorePanel)).GetComponent<VillagerNameScorePanel>().id = i;
		}
		MenuText("ScoreLevelName", "", panel, typeof(ScoreLevelName), typeof(SpriteTextSnap));
		s.blackPanelScore = MenuPanel("BlackPanelScore", typeof(BlackPanelScoreControl));
		s.chest = Icon("ScoreChest");
		s.questionMark = Icon("QuestionMark");
		s.questionMarkSmall = Icon("QuestionMarkSmall");
		s.redButton = Icon("RedButton");
		s.coinPanel = MenuPanel("CoinsPanel", null);
		MenuText("TotalCoins", "", s.coinPanel, typeof(TotalCoinsScorePanel));
		s.buttonsPanel = MenuPanel("ScoreButtonsPanel", null);
		// Buttons are read by position: 0 restart, 1 main menu, 2 next level.
		s.restartButton = buttons[0];
		s.mainMenuButton = buttons[1];
		s.nextLevelButton = buttons[2];
		s.cardInformationPanel = MenuPanel("CardInformationPanel", typeof(InGameCardInformationPanel));
		MenuButton("CardInformationButton", typeof(InGameCardInformationControl), s.cardInformationPanel);
		return s.gameObject;
	}

	static GameObject ChallengeScore(GameObject[] buttons) {
		ChallengeScoreManager c = MenuPrefab("ChallengeGameScoreManager", null, typeof(ChallengeScoreManager)).GetComponent<ChallengeScoreManager>();
		GameObject panel = c.inGameScorePanel = MenuPanel("ChallengeScorePanel", null), points = Go("_Points", panel, 0, 0);
		// Three stopwatch points at x -2, 0 and 2 (2 * i - 2), one per stopwatch the challenge can
		// award.
		for (int i = 0; i < 3; i++) Go("Stopwatch_" + i + "_Point", points, 2 * i - 2, 0);
		MenuText("BestTime", "", panel, typeof(ChallengeModeBestTime));
		MenuText("CurrentTime", "", panel, typeof(ChallengeModeCurrentTime));
		c.blackPanelScore = MenuPanel("BlackPanelScore", typeof(BlackPanelScoreControl));
		c.buttonsPanel = MenuPanel("ScoreButtonsPanel", null);
		c.restartButton = buttons[0];
		c.mainMenuButton = buttons[1];
		c.nextLevelButton = buttons[2];
		c.stopwatchfull = Icon("StopwatchFull");
		c.timeOutTextPanel = MenuPanel("TimeOutPanel", null);
		c.informationPanel = MenuPanel("ChallengeInformationPanel", typeof(ChallengeInformationPanelControl));
		// The dismiss button is a child of the information panel, so it shows and hides with it.
		MenuButton("ChallengeInformationDismissButton", typeof(ChallengeInformationDismissButton), c.informationPanel);
		return c.gameObject;
	}

	// A score-screen button with the controller letter that answers it (shown while a controller is connected).
	static GameObject ScoreButton(string name, Type script, string letter) {
		GameObject b = MenuButton(name, script);
		// The letter prefab is made a child of the button and named from the letter, e.g. XLetter
		// for restart.
		MenuPrefab(letter + "Letter", b, typeof(MeshRenderer), typeof(ButtonsJoyPadLetterState));
		return b;
	}

	/// <summary>
	/// An icon is a bare MenuPrefab with only a MeshRenderer.
	/// </summary>
	static GameObject Icon(string name) { return MenuPrefab(name, null, typeof(MeshRenderer)); }

	// The move tutorial over the spawn point (touch or joypad text) and the swipe-down hint on the one-way platform.
	static void LevelTutorials() {
		GameObject panel = MenuObj("TutorialPanel", null, typeof(UIPanel), typeof(TutorialPanelControl));
		TutorialPanelControl t = panel.GetComponent<TutorialPanelControl>();
		// Two texts are kept, one for touch and one for joypad; TutorialPanelControl holds both.
		t.onScreenText = MenuObj("OnScreenText", panel, typeof(MeshRenderer), typeof(SpriteText));
		t.joypadText = MenuObj("JoypadText", panel, typeof(MeshRenderer), typeof(SpriteText));
		// A 2 by 2 trigger at x 5, y 1.5 near the spawn, wired to the tutorial panel it shows.
		Box(Go("TutorialSign", null, 5, 1.5f), 2, 2, true).gameObject.AddComponent<TutorialSign>().uiPanel = panel.GetComponent<UIPanel>();
		// The hint sits at x 30, y 3.1, with a 4 by 2 trigger box.
		GameObject swipe = Go("SwipeDownSign", null, 30, 3.1f);
		Box(swipe, 4, 2, true);
		SwipeDownFingerAnimation s = swipe.AddComponent<SwipeDownFingerAnimation>();
		s.arrowSign = Go("Arrow", swipe, 0, 0.5f).AddComponent<SpriteRenderer>();
		s.fingerSign = Go("Finger", swipe, 0, 0).AddComponent<SpriteRenderer>();
		// The finger gets a legacy Animation component for its swipe motion.
		s.fingerSign.gameObject.AddComponent<Animation>();
		// Both sign sprites get DisableUITouchObject.
		s.arrowSign.gameObject.AddComponent<DisableUITouchObject>();
		s.fingerSign.gameObject.AddComponent<DisableUITouchObject>();
	}
}
