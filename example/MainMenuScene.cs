// The MainMenu scene: the managers and GuiManagerMainMenu with the prefabs its inspector fields name (buttons with their
// control script, UIButton and UIGamepadCompass; panels with UIPanel and their script), the touch buttons, blank art.
using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// MenuBase returns the UIManager object, so UIGamepadManager joins UIManager and
	/// EzGuiSetRayCamera on that one object; the managers come next, then the GUI, then the music,
	/// then the remaining managers.
	/// </summary>
	static partial void MainMenu() {
		MenuBase().AddComponent<UIGamepadManager>();
		MenuObj("InputManager", null, typeof(InputManager));
		MenuObj("AudioManager", null, typeof(AudioManager));
		MenuObj("CheckForControllers", null, typeof(CheckForControllers));
		// The clip fields are set on MainMenuManager only after MenuObj has attached the
		// component.
		MainMenuManager mm = MenuObj("MainMenuManager", null, typeof(MainMenuManager)).GetComponent<MainMenuManager>();
		mm.sfxButton = EngineHost.CreateClip("Button", 0.2f);
		mm.sfxButtonError = EngineHost.CreateClip("ButtonError", 0.2f);
		mm.sfxBuyCard = EngineHost.CreateClip("BuyCard", 0.5f);
		mm.sfxCardFocus = EngineHost.CreateClip("CardFocus", 0.2f);
		// The array is allocated here with exactly 10 slots, filled from clips named Card_0
		// through Card_9; this is the same count as the card loop at the end of MenuGui.
		mm.sfxCardSpesific = new AudioClip[10];
		for (int i = 0; i < 10; i++) mm.sfxCardSpesific[i] = EngineHost.CreateClip("Card_" + i, 1);
		MenuControlButtons();
		MenuGui();
		// The music source has loop on and playOnAwake off, so the AudioSource does not start on
		// its own.
		AudioSource music = MenuObj("_PlayMainMenuTheme", null, typeof(AudioSource)).GetComponent<AudioSource>();
		music.clip = EngineHost.CreateClip("MainMenuTheme", 60);
		music.loop = true;
		music.playOnAwake = false;
		// PlayMainMenuTheme is attached only after the clip, loop and playOnAwake are set, so
		// those values are already on the source when the component arrives.
		music.gameObject.AddComponent<PlayMainMenuTheme>();
		MenuObj("IAPManager", null, typeof(IAPManager));
		MenuObj("AdManager", null, typeof(AdManager));
		MenuObj("AchievementManager", null, typeof(AchievementManager));
		MenuObj("GA_EventManager", null, typeof(GA_EventManager));
	}

	/// <summary>
	/// MenuGui adds GuiManagerMainMenu and fills its fields in groups. Each group's buttons and
	/// texts are made first, then the panel that closes the group. An object with no parent passed
	/// is made with a null parent.
	/// </summary>
	static void MenuGui() {
		GuiManagerMainMenu g = MenuObj("GuiManagerMainMenu", null, typeof(GuiManagerMainMenu)).GetComponent<GuiManagerMainMenu>();
		g.logo = MenuPrefab("Logo", null, typeof(MeshRenderer));
		g.backGround = MenuPrefab("Background", null, typeof(MeshRenderer));
		g.silhouetteGround = MenuPrefab("SilhouetteGround", null, typeof(MeshRenderer));
		g.silhouetteXolan = MenuPrefab("Silhouette", null, typeof(MeshRenderer));
		g.moon = MenuPanel("MoonPanel", typeof(MoonPanelControl));
		g.tapToStartButton = MenuButton("TapToStartButton", typeof(TapToStartButtonControl));
		// The tap-to-start text has an empty string. It is a child of the tap-to-start button and
		// carries OpeningStartText and TextFlashEffect, and g keeps no reference to it.
		MenuText("TapToStartText", "", g.tapToStartButton, typeof(OpeningStartText), typeof(TextFlashEffect));
		g.optionsButton = MenuButton("OptionsButton", typeof(OptionsButtonControl));
		g.cardsButton = MenuButton("CardsButton", typeof(CardsButtonControl));
		// The notification icon is parented under the cards button, and its object is not stored
		// on g.
		MenuPrefab("CardsNotification", g.cardsButton, typeof(MeshRenderer), typeof(CardsIconNotification));
		g.achievementButton = MenuButton("AchievementButton", typeof(AchievementButtonControl));
		g.removeAdButton = MenuButton("RemoveAdButton", typeof(RemoveAdButtonControl));
		// RemoveAdButtonActivator goes on the same object as the button's RemoveAdButtonControl.
		g.removeAdButton.AddComponent<RemoveAdButtonActivator>();
		g.openingPanel = MenuPanel("OpeningPanel", typeof(OpeningPanelControl));

		g.musicOnOffButton = MenuButton("MusicOnOffButton", typeof(MusicOnOffButton));
		// Each toggle gets its own CheckBoxFull child, made from the same prefab name under a
		// different parent. The reference is kept on the toggle's script, not on g.
		g.musicOnOffButton.GetComponent<MusicOnOffButton>().checkBoxFull = MenuPrefab("CheckBoxFull", g.musicOnOffButton, typeof(MeshRenderer));
		g.sfxOnOffButton = MenuButton("SfxOnOffButton", typeof(SfxOnOffButton));
		g.sfxOnOffButton.GetComponent<SfxOnOffButton>().checkBoxFull = MenuPrefab("CheckBoxFull", g.sfxOnOffButton, typeof(MeshRenderer));
		g.creditsButton = MenuButton("CreditsButton", typeof(CreditsButtonControl));
		g.resetGameButon = MenuButton("ResetGameButton", typeof(ResetGameButtonControl));
		g.configureControlsButton = MenuButton("ConfigureControlsButton", typeof(ConfigureControlsButton));
		MenuText("ConfigureControlsText", "Configure Controls", g.configureControlsButton);
		// SocialButtons gets no components. It only groups the three link buttons made below as
		// its children.
		g.socialButtons = MenuPrefab("SocialButtons", null);
		MenuButton("WebPageButton", typeof(WebPageLink), g.socialButtons);
		MenuButton("FacebookButton", typeof(FB_ButtonControl), g.socialButtons);
		MenuButton("TwitterButton", typeof(TwitterButtonControl), g.socialButtons);
		g.optionsPanel = MenuPanel("OptionsPanel", typeof(OptionsPanelControl));

		g.confirmButton = MenuButton("ConfirmButton", typeof(ConfirmButtonControl));
		g.resetButton = MenuButton("ResetButton", typeof(ResetButtonControl));
		g.configureControlsPanel = MenuPanel("ConfigureControlsPanel", typeof(ConfigureControlsPanelControl));
		g.androidTVJoyPadGraphicPanel = MenuPanel("AndroidTvJoyPadGraphicPanel", typeof(AndroidTvJoyPadGraphic));
		// The credits text object also serves as the parent of SoundtrackButton.
		g.creditsObjcets = MenuText("CreditsText", "Credits", null);
		MenuButton("SoundtrackButton", typeof(WebSiteLink), g.creditsObjcets);
		g.creditsPanel = MenuPanel("CreditsPanel", typeof(CreditsPanelControl));
		g.resetGameYesButton = MenuButton("ResetGameYesButton", typeof(ResetGameYesButtonControl));
		g.resetGameNoButton = MenuButton("ResetGameNoButton", typeof(ResetGameNoButtonControl));
		g.resetQuestionText = MenuText("ResetQuestionText", "Reset the game?", null);
		g.resetPanel = MenuPanel("ResetPanel", typeof(ResetPanelControl));
		g.backButton = MenuButton("BackButton", typeof(BackButtonControl));
		g.backButtonPanel = MenuPanel("BackButtonPanel", typeof(BackButtonPanelControl));
		g.fadeToBlackPanel = MenuPanel("FadeToBlackPanel", typeof(FadeToBlackMainMenuPanelControl));
		g.loadingText = MenuText("LoadingText", "Loading...", null);
		g.semiBlackPanel = MenuPanel("SemiBlackPanel", typeof(SemiBlackPanel));

		g.adventureButton = MenuButton("AdventureButton", typeof(AdventureButtonControl));
		g.challengeButton = MenuButton("ChallengeButton", typeof(ChallengeButtonControl));
		g.playText = MenuText("PlayText", "Play", null);
		g.basicLine = MenuPrefab("BasicLine", null, typeof(MeshRenderer));
		g.gameTypeSelectionPanel = MenuPanel("GameTypeSelectionPanel", typeof(GameTypeSelectionPanel));
		g.world1Button = MenuButton("World1Button", typeof(World1ButtonControl));
		g.world2Button = MenuButton("World2Button", typeof(World2ButtonControl));
		g.world3Button = MenuButton("World3Button", typeof(World3buttonControl));
		g.lockedWorldButton = MenuButton("LockedWorldButton", typeof(LockedWorldButton));
		g.worldSelectionPanel = MenuPanel("WorldSelectionPanel", typeof(WorldSelectionPanel));
		// The panel array order sets the world mapping: index 0 is World1LevelsPanel, 1 is
		// World2LevelsPanel, 2 is World3LevelsPanel.
		g.worldsLevelsPanel = new[] { MenuPanel("World1LevelsPanel", typeof(World1LevelsPanel)),
			MenuPanel("World2LevelsPanel", typeof(World2LevelsPanel)), MenuPanel("World3LevelsPanel", typeof(World3LevelsPanel)) };
		g.adventureLevelButton = MenuButton("AdventureLevelButton", typeof(AdventureLevelButtonControl));
		AdventureLevelButtonControl level = g.adventureLevelButton.GetComponent<AdventureLevelButtonControl>();
		// The adventure level button gets three hidden Villager marks (Villager0 to Villager2). It
		// also gets a Chest child whose MeshRenderer is disabled as soon as it is made, and a
		// LevelNumber text with an empty string. All three are linked into
		// AdventureLevelButtonControl.
		level.redButton = MenuMarks("Villager", g.adventureLevelButton);
		(level.chest = MenuPrefab("Chest", g.adventureLevelButton, typeof(MeshRenderer)).GetComponent<MeshRenderer>()).enabled = false;
		level.spriteText = MenuText("LevelNumber", "", g.adventureLevelButton).GetComponent<SpriteText>();
		g.adventureLevelLockedButton = MenuButton("AdventureLevelLockedButton", typeof(AdventureLevelLockedButton));
		g.bossLevelButton = MenuButton("BossLevelButton", typeof(BossLevelButton));
		g.bossLevelLockedButton = MenuButton("BossLevelLockedButton", typeof(BossLevelButtonLocked));
		g.actText = MenuText("ActText", "", null);

		g.challengeLevelButtons = MenuButton("ChallengeLevelButton", typeof(ChallengeLevelButtonControl));
		// The challenge level button gets the same kind of marks as the adventure button, named
		// Stopwatch0 to Stopwatch2. They are stored as yellowButton.
		g.challengeLevelButtons.GetComponent<ChallengeLevelButtonControl>().yellowButton = MenuMarks("Stopwatch", g.challengeLevelButtons);
		g.challengeLevelLockedButton = MenuButton("ChallengeLevelLockedButton", typeof(ChallengeLevelLockedButtonControl));
		// TotalSavedVillagers is a text object with an empty string, made at root level and given
		// SavedVillagerCount as an extra script.
		g.totalSavedVillagersCount = MenuText("TotalSavedVillagers", "", null, typeof(SavedVillagerCount));
		g.challengeLevelsPanel = MenuPanel("ChallengeLevelsPanel", typeof(ChallengeLevelsPanel));
		g.challengeWarningPanel = MenuPanel("ChallengeWarningPanel", typeof(ChallengeWarningPanel));
		// WarningText is a child of the challenge warning panel, and g keeps no reference to it.
		MenuText("WarningText", "", g.challengeWarningPanel);

		g.cardsMenuTitle = MenuText("CardsMenuTitle", "Cards", null);
		g.currentGoldCount = MenuText("CurrentGoldCount", "", null, typeof(CurrentGoldCount));
		g.cardInformationPanel = MenuPanel("CardInformationPanel", typeof(CardInformationPanel));
		g.cardSelectionPanel = MenuPanel("CardSelectionPanel", typeof(CardSelectionPanel));
		g.cardBuyingPanel = MenuPanel("CardBuyingPanel", typeof(CardBuyingPanel));
		g.currentGoldCountPanel = MenuPanel("CurrentGoldCountPanel", typeof(CurrentGoldCountPanel));
		g.cardsWarningPanel = MenuPanel("CardsWarningPanel", typeof(CardsWarningPanel));
		// g.cardsSmall and g.cardsBig are indexed here, not allocated, so both must already hold
		// at least 10 entries when MenuGui runs.
		for (int i = 0; i < 10; i++) {
			GameObject small = g.cardsSmall[i] = MenuPrefab("CardSmall_" + i, null, typeof(MeshRenderer));
			// The small card's clickable part is its Front child. CardSmallControl lives there,
			// with root and cardBackface pointing back to the small card object and its
			// MeshRenderer.
			CardSmallControl s = MenuButton("Front", typeof(CardSmallControl), small).GetComponent<CardSmallControl>();
			s.root = small;
			s.cardBackface = small.GetComponent<MeshRenderer>();
			// The big card's root carries CardBigControl and no MeshRenderer. Its Back and Front
			// children supply the two faces.
			GameObject big = g.cardsBig[i] = MenuPrefab("CardBig_" + i, null, typeof(CardBigControl));
			CardBigControl b = big.GetComponent<CardBigControl>();
			b.cardBackFaceG = MenuPrefab("Back", big, typeof(MeshRenderer));
			b.cardFrontFaceG = MenuPrefab("Front", big, typeof(MeshRenderer));
			// localPosition is relative to the big card, so the buy button sits 2 units below the
			// card's origin on y.
			MenuButton("BuyButton", typeof(BuyButtonControl), big).transform.localPosition = new Vector3(0, -2, 0);
			// Back and Front hold only MeshRenderers, so the one BuyButtonControl under big is the
			// button just made. GetComponentInChildren therefore links that button to this card.
			big.GetComponentInChildren<BuyButtonControl>().rootObject = big;
		}

		g.quitYesButton = MenuButton("QuitYesButton", typeof(QuitGameYesButtonControl));
		g.quitNoButton = MenuButton("QuitNoButton", typeof(QuitGameNoButtonControl));
		g.quitQuestionText = MenuText("QuitQuestionText", "Quit the game?", null);
		g.quitPanel = MenuPanel("QuitPanel", typeof(QuitPanelControl));
		g.removeAdProcPanel = MenuPanel("RemoveAdProcPanel", typeof(RemoveAdProcPanelCOntrol));
		// RemoveAdText is a child of the remove-ad panel, with an empty string and the
		// RemoveAdText script.
		MenuText("RemoveAdText", "", g.removeAdProcPanel, typeof(RemoveAdText));
	}

	// ControlButtonManager with its touch-button prefabs: each button a root holding a "<Name>Control" and a
	// "<Name>Configure" UIButton with a collider on the ControlButtons layer.
	static void MenuControlButtons() {
		// ControlButtons reads ControlButtonManager with GetComponent. The object passed to it
		// must therefore already carry that component, which MenuObj adds here.
		ControlButtons(MenuObj("ControlButtonManager", null, typeof(ControlButtonManager)));
	}

	static GameObject ControlButtons(GameObject go) {
		// The ControlButtons layer is set to 30 under that name before the five MenuTouchButton
		// calls. Those calls look the layer up by this same name.
		EngineHost.SetLayer(30, "ControlButtons");
		ControlButtonManager c = go.GetComponent<ControlButtonManager>();
		// MovementButtons and ActionButtons are made with a null parent and stored on the manager
		// next to the five touch buttons.
		c.controlButtons = MenuPrefab("MovementButtons", null, typeof(MovementButtons));
		c.actionButtons = MenuPrefab("ActionButtons", null, typeof(ActionButtons));
		c.leftArrowButton = MenuTouchButton("LeftArrow");
		c.rightArrowButton = MenuTouchButton("RightArrow");
		c.jumpButton = MenuTouchButton("Jump");
		c.attackButton = MenuTouchButton("Attack");
		c.spellAttackButton = MenuTouchButton("SpellAttack");
		return go;
	}

	/// <summary>
	/// For "Jump" this makes a root named Jump with children JumpControl and JumpConfigure. Only
	/// the two children get a collider and UIButton and are moved to the ControlButtons layer. The
	/// root is left as EngineHost.Prefab returns it.
	/// </summary>
	static GameObject MenuTouchButton(string name) {
		GameObject root = EngineHost.Prefab(name);
		foreach (string part in new[] { "Control", "Configure" })
			MenuPrefab(name + part, root, typeof(MeshRenderer), typeof(BoxCollider), typeof(UIButton)).layer = LayerMask.NameToLayer("ControlButtons");
		return root;
	}

	// Tagged GuiRoot, GUI camera, main camera, Managers and SfxHolder, and EZ GUI's UIManager (returned).
	static GameObject MenuBase() {
		// Each object here is a fresh GameObject at the origin. Only the GUI camera is moved, to z
		// -10.
		MenuObj("GuiRoot", null).tag = "GuiRoot";
		GameObject cam = MenuObj("GuiCamera", null, typeof(Camera));
		cam.tag = "GuiCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		MenuObj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		MenuObj("Managers", null).tag = "Managers";
		MenuObj("SfxHolder", null).tag = "SfxHolder";
		// UIManager is made last and returned so callers can build on it. MainMenu adds
		// UIGamepadManager to it, and TheEnd uses it as the parent of its panels.
		return MenuObj("UIManager", null, typeof(UIManager), typeof(EzGuiSetRayCamera));
	}

	/// <summary>
	/// A null parent leaves the object unparented. Components are added in the order given, and an
	/// empty list adds none.
	/// </summary>
	static GameObject MenuObj(string name, GameObject parent, params Type[] comps) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		foreach (Type t in comps) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// Unlike MenuObj, the object and any parenting come from EngineHost.Prefab. Only the listed
	/// components are added here, in order.
	/// </summary>
	static GameObject MenuPrefab(string name, GameObject parent, params Type[] comps) {
		GameObject g = EngineHost.Prefab(name, parent);
		foreach (Type t in comps) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// The control script is added last, after MeshRenderer, BoxCollider, UIButton and
	/// UIGamepadCompass. The compass hotkey is set to an empty string on every button.
	/// </summary>
	static GameObject MenuButton(string name, Type script, GameObject parent = null) {
		GameObject g = MenuPrefab(name, parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(UIButton), typeof(UIGamepadCompass), script);
		g.GetComponent<UIGamepadCompass>().hotkey = "";
		return g;
	}

	/// <summary>
	/// A null script gives a panel with UIPanel only. Every panel is made with a null parent, and
	/// each call in this file passes a script.
	/// </summary>
	static GameObject MenuPanel(string name, Type script) {
		return script == null ? MenuPrefab(name, null, typeof(UIPanel)) : MenuPrefab(name, null, typeof(UIPanel), script);
	}

	/// <summary>
	/// The text is set before the extra scripts are added, so the text is already in place when
	/// they are attached.
	/// </summary>
	static GameObject MenuText(string name, string text, GameObject parent, params Type[] scripts) {
		GameObject g = MenuPrefab(name, parent, typeof(MeshRenderer), typeof(SpriteText));
		g.GetComponent<SpriteText>().Text = text;
		foreach (Type t in scripts) g.AddComponent(t);
		return g;
	}

	// Three hidden marks (villagers saved, stopwatches won) on a level button.
	static MeshRenderer[] MenuMarks(string name, GameObject button) {
		// Marks are named name+0 to name+2, for example Villager0, Villager1 and Villager2. Array
		// index i matches suffix i, and each renderer starts disabled.
		MeshRenderer[] marks = new MeshRenderer[3];
		for (int i = 0; i < 3; i++) (marks[i] = MenuPrefab(name + i, button, typeof(MeshRenderer)).GetComponent<MeshRenderer>()).enabled = false;
		return marks;
	}
}
