using UnityEngine;
using System;

//guimanagermainmenu which is a unitysingleton control when escape button pressed etc.
public class GuiManagerMainMenu : UnitySingleton<GuiManagerMainMenu>
{
    /// <summary>
    /// Raised by CallOpeningPanel after menuState is already set to Opening, so listeners can read
    /// the new state.
    /// </summary>
    public static event Action OnCallOpening = null; //Action for event of initializing opening menu.
	public GameObject logo; //instantiated logo game object from main menu scene.
	public GameObject backGround; //instantiated background game object from main menu scene.
	public GameObject silhouetteGround; //instantiated silhoutte ground game object from main menu scene.
	public GameObject silhouetteXolan; //instantiated silhoutte xolan game object from main menu scene.
	public GameObject moon; //instantiated moon game object from main menu scene.
	public GameObject tapToStartButton; //instantiated tap to start button game object from mai menu scene.
	public GameObject optionsButton; //instantiated options button game object from mai menu scene.
	public GameObject cardsButton; //instantiated cards button game object from mai menu scene.
	public GameObject achievementButton; //instantiated achievement button game object from mai menu scene.
	public GameObject musicOnOffButton; //instantiated music on off button game object from mai menu scene.
	public GameObject sfxOnOffButton; //instantiated SFX on off button game object from mai menu scene.
	public GameObject configureControlsButton; //instantiated configuring controller button game object from mai menu scene.
	public GameObject creditsButton; //instantiated credits button game object from mai menu scene.
	public GameObject resetGameButon; //instantiated resetting game button game object from mai menu scene.
	public GameObject socialButtons; //instantiated social buttons game object from mai menu scene.
	public GameObject confirmButton; //instantiated confirm buttons game object from mai menu scene.
	public GameObject resetButton; // instantiated reset button for configure controls panel from main menu scene.
	public GameObject creditsObjcets; // instantiated credits objects for crdits panel from main menu scene.
	public GameObject resetGameYesButton; //instantiated reset game yes button game object from mai menu scene.
	public GameObject resetGameNoButton; //instantiated reset game no button game object from mai menu scene.
	public GameObject resetQuestionText; //instantiated resetquestion text button game object from mai menu scene.
	public GameObject adventureButton; //instantiated adventure buttons game object from mai menu scene.
	public GameObject challengeButton; // instantiated challenge buttons for gametype selection panel from main menu scene.
	public GameObject basicLine; //instantiated basic line from main menu scene.
	public GameObject playText; //instantiated play text from mai menu scene.
	public GameObject world1Button; //instantiated world 1 button button game object from mai menu scene.
	public GameObject world2Button; //instantiated world 2 button button game object from mai menu scene.
	public GameObject world3Button; //instantiated world 3 button button game object from mai menu scene.
	public GameObject lockedWorldButton; //instantiated locked world button game object from mai menu scene.
	public GameObject adventureLevelButton; //instantiated adventure level button button game object from mai menu scene.
	public GameObject adventureLevelLockedButton; //instantiated adventure level locked button button game object from mai menu scene.
	public GameObject bossLevelButton; //instantiated boss level button button game object from mai menu scene.
	public GameObject bossLevelLockedButton; //instantiated boss level locked button button game object from mai menu scene.
	public GameObject challengeLevelButtons; //instantiated challenge level buttons for challenge level panel from main menu scene.
	public GameObject challengeLevelLockedButton; //instantiated locked challenge level button button from challenga level panel.
	public GameObject totalSavedVillagersCount; //instantiated total saved villager count for challenge level panel from main menu scene.
	public GameObject actText; // instantiated act texts for world 1 levels panel from main menu scene.
	public GameObject cardsMenuTitle; //instantiated cards menu title for card selection panel from main menu scene.
	public GameObject currentGoldCount; // instantiated current gold count for current gold panel from main menu scene.
	public GameObject cardInformationPanel; //instantiated current card imformation panel from main menu scene.
	public GameObject quitYesButton; // instantiated quit yes button for quit panel from main menu scene.
	public GameObject quitNoButton; // instantiated quit no button for quit panel from main menu scene.
    public GameObject quitQuestionText;  //instantiated quit question text from main menu scene.
	public GameObject backButton; //instantiated back button game object from mai menu scene.
	public GameObject loadingText; //instantiated loading yet text from loading its from prefabs.
	public GameObject removeAdButton;  // instantiated remove add button from main menu scene.
	public GameObject openingPanel; //instantiated opening panel from main menu scene.
	public GameObject optionsPanel; //instantiated options panel from mai menu scene.
	public GameObject configureControlsPanel; //instantiated configure controls panel from main menu scene.
	public GameObject androidTVJoyPadGraphicPanel; // instantiated android tv gamepad graphic panel from main menu scene.
	public GameObject creditsPanel; //instantiated credits panel from mai menu scene.
	public GameObject resetPanel; //instantiated reset panel from mai menu scene.
	public GameObject backButtonPanel; //instantiated back button panel from mai menu scene.
	public GameObject semiBlackPanel; //instantiated semi black panel from mai menu scene.
	public GameObject gameTypeSelectionPanel; //instantiated game tpye selction panel from main menu scene.
	public GameObject worldSelectionPanel; //instantiated world selection panel from mai menu scene.
	public GameObject[] worldsLevelsPanel; //array stet for instantiated world panels from mai menu scene.
	public GameObject challengeLevelsPanel; //instantiated challenge level panel from mai menu scene.
	public GameObject challengeWarningPanel; // instantiated challenge warning panel from main menu scene.
	public GameObject cardSelectionPanel; //instantiated card selectioon panel from main menu scene.
	public GameObject cardBuyingPanel; //instantiated card buying panel from main menu scene.
	public GameObject currentGoldCountPanel; // instantiated current gold count panel from main menu scene.
	public GameObject cardsWarningPanel; // instantiated cards warning panel from main menu scene.
	public GameObject quitPanel;  //instantiated quit panel from main menu scene.
	public GameObject removeAdProcPanel;  //instantiated alert controller panels.
	public GameObject fadeToBlackPanel;   //instantiated fade to black panel from main menu scene.

	/// <summary>
	/// Parent for every top-level panel built here. It is looked up by the "GuiRoot" tag in Awake,
	/// so that tagged object must exist before this component loads.
	/// </summary>
	Transform _guiRoot;

	/// <summary>
	/// These are the prefabs, not scene instances. InstantiateCards shuffles this array in place,
	/// so its order after Awake is not the order set in the inspector.
	/// </summary>
	public GameObject[] cardsSmall = new GameObject[10];
	/// <summary>
	/// Index i is kept in step with the "CardBig_" + i name and with CardBuyingPanel.cards[i]. This
	/// array is not shuffled, so it stays in inspector order.
	/// </summary>
	public GameObject[] cardsBig = new GameObject[10];

	public static event Action OnCallQuitPanel = null; //Action for event of calling quit panel.
    public static event Action OnPressedBackButton = null; //Action for event of pressing back button.
    public static event Action OnCallGameTypeSelection = null; //Action for event of calling game type selection panel.
    public static event Action OnCallWordSelection = null; //Action for event of calling world selection panel.
    public static event Action OnCallWorld1Levels = null; //Action for event of calling world 1 levels.
    public static event Action OnCallWorld2Levels = null; //Action for event of calling world 2 levels.
    public static event Action OnCallWorld3Levels = null; //Action for event of calling world 3 levels.
    public static event Action OnCallChallengeLevels = null; //Action for event of calling challenge levels.
    public static event Action OnCallOptions = null; //Action for event of calling options panel.
    public static event Action OnCallCardSelection = null; //Action for event of calling card selection.
    public static event Action OnDisableCardInformationPanel = null; //Action for event of disabling card information panel.
	public static event Action OnCallCardBuyingPanel = null; //Action for event of calling card buying panel.
    public static event Action OnCallConfigureControls = null; //Action for event of calling configure controller panel.
	public static event Action OnCallAndroidTvJoyPadGraphicPanel = null; //Action for event of calling android tv joy pad graphic panel.
    public static event Action OnCallCreditsPanel = null; //Action for event of calling credits panel.
    public static event Action OnCallResetPanel = null; //Action for event of calling reset panel.
    public static event Action OnResettingGame = null; //Action for event of resetting game.
	public static event Action OnCallRemoveAd = null; //Action for calling removie ad panel.
	public static event Action OnDismissChallengeWarningPanel = null; //Action for event of dismissing challenge warning panel.
	public static event Action OnDismissCardWarningPanel = null; //Action for event of dismissing card warning panel.


    /// <summary>
    /// Reads the save flag on every call. Update polls it each frame while the card menu is open,
    /// so a change to the flag takes effect without a reload.
    /// </summary>
    public bool visitedCardsMenuBefore //Control if player already visited card menu
    {
        get { return SaveData.GetBool("VisitedCardsMenu", false); }
    }

	/// <summary>
	/// Update and the Call* methods read and set this field. Several states, such as Quitting and
	/// LevelLoading, are never set in this file.
	/// </summary>
	public MenuState menuState{ get; set; }

    //Menu states.
	public enum MenuState
	{
		Opening,
        GameTypeSelection,
        WorldSelection,
        World1LevelSelection,
        World2LevelSelection,
        World3LevelSelection,
        ChallengeLevelSelection,
        ChallengeWarning,
		Options,
        ConfigureControls,
		Credits,
		ResetGame,
		CardSelection,
		CardBuying,
        CardBuyingWarning,
		LevelLoading,
		QuitGame,
		Quitting,
		Resetting,
		RemoveAd
	}

    //Awake is called when the script instance is being loaded.
	void Awake ()
	{
        // Moves this manager under the object tagged "Managers" before any panel is built.
        ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers"); //Parent to managers

		// Must run before any Instantiate* call below. They all parent to _guiRoot, and a missing
		// tag would throw here.
		_guiRoot = GameObject.FindGameObjectWithTag("GuiRoot").transform; 

        // Update acts on Opening at once: escape opens the quit prompt and X opens game type
        // selection. This initial state has to match the panel that is shown first.
        menuState = MenuState.Opening; //set default menu state as opening

		// Each builder creates its panel and parents it to _guiRoot. Sibling order under _guiRoot
		// follows this call order.
		InstantiateOpeningObjects(); //instantaite opening objects
		InstantiateOptionsObjects(); // instantiate options objects
		InstantiateCreditsObjects(); //instantiate credits objects
		InsantiateResetObjects(); //insantiate reset objects
		InstantiateBackButtonObjects(); // instantiate back buton objects
		InstantiateFadeToBlackPanel(); //instantiate fade to black panel
		InstantiateSemiBlackPanel(); // instantiate semi black panel
        InstantiateGameTypeSelectionObjects(); //instantiate game type selection objects
		InstantiateWorldButtons(); //instantiate world buttons
		InstantiateAdventureLevel1Buttons(); //instantiate adventure levels
		InstantiateChallengeLevelButtons(); //instantiate challenge levels
		// The cards are built after the level pickers. RandomizeArray may overwrite the global
		// UnityEngine.Random seed, and nothing built before this point draws random numbers in
		// this class.
		InstantiateCards(); //instantiate cards
		InstantiateRemoveAdProcPanel(); //instantiate alert controller panel
		InstantiateQuitPanel(); //instantiate quit panel
	}

    //This function is called when the object becomes enabled and active.
    void OnEnable ()
    {
        // When the controls setup is confirmed, the menu returns to Options. The handler is
        // removed in OnDisable, so a disabled manager does not react.
        ConfirmButtonControl.OnExitConfigureButtons += CallOptionsPanel; //event that shws options panel when buttons configured
    }

    //This function is called when the object becomes disabled or inactive.
    void OnDisable ()
    {
        ConfirmButtonControl.OnExitConfigureButtons -= CallOptionsPanel; //event that shws options panel when buttons configured
    }

    //Start is called just before any of the Update methods is called the first time.
    void Start ()
	{
       // Built in Start rather than in Awake. It takes scene objects of type MovementButtons and
       // ActionButtons and moves them under the new panel, so both must exist by then, or the
       // reparenting throws.
       InstantiateConfigureControlsPanel(); //instantiate configure controls panel
	}

    //Update is called every frame, if the MonoBehaviour is enabled.
	void Update ()
	{
		// On the opening screen, escape opens the quit prompt instead of going back. Every other
		// state sends escape to the back-button listeners.
		if(UnitySingleton<InputManager>.Instance.GetButtonDown("Escape") && menuState == MenuState.Opening) //control escape button on opening panel
        {
			OnCallQuittingPanel(); //quit game when pressing escape button
        }
        else if (UnitySingleton<InputManager>.Instance.GetButtonDown("Escape")) //control escape button to back back to opening on other panels
		{
            if (OnPressedBackButton != null) 
            {
                OnPressedBackButton(); //back to last panel
            }
		}

		// The first tap on the card menu closes the information panel. This runs only until the
		// "VisitedCardsMenu" save flag is true, and that flag is not set here.
		if (menuState == MenuState.CardSelection && !visitedCardsMenuBefore && Input.GetMouseButtonDown (0)) //wait input on cards menu on first time
		
        {			
			if (OnDisableCardInformationPanel != null) 
			{
				OnDisableCardInformationPanel (); //dissapear cards information panel on first time
			}
		}

        // Update reads this in the same frame as the escape check above. If both buttons are
        // pressed while Opening, the quit prompt sets QuitGame first, so this test fails.
        if(UnitySingleton<InputManager>.Instance.GetButtonDown("X") && menuState == MenuState.Opening) //instantite game type selection panel when pressing X button and opening
        {
            CallGameTypeSelectionPanel(); //go game type selection panel
        }

		// Any tap while the challenge warning is shown dismisses it. The state then goes straight
		// back to challenge selection without raising OnCallChallengeLevels.
		if(menuState == MenuState.ChallengeWarning && Input.GetMouseButtonDown(0)) //wait input on challenge warning panel
		{
			if(OnDismissChallengeWarningPanel != null)
			{
				OnDismissChallengeWarningPanel(); //dismiss challenge warning panel
			}
			// Set after the listeners run, so a listener that changes menuState is overridden
			// here.
			menuState = MenuState.ChallengeLevelSelection; //go challenge selection panel
		}

		// Works the same way as the challenge warning: any tap dismisses the panel and returns to
		// CardBuying.
		if(menuState == MenuState.CardBuyingWarning && Input.GetMouseButtonDown(0)) // wait input on card buying warning panel
		{
			if(OnDismissCardWarningPanel != null)
			{
				OnDismissCardWarningPanel(); // dissapear card buying warning panel
			}
			// This is set directly, so OnCallCardBuyingPanel is not raised again.
			menuState = MenuState.CardBuying; //go card buying panel
		}
	}

    //When press back bunnon
	public void OnPressBackButton()
	{
        if (OnPressedBackButton != null)
		{
            OnPressedBackButton(); //back to last panel
		}
	}

    //When you wanto to call opening panel with display title gameobjects and button texts
	public void CallOpeningPanel()
	{
        menuState = MenuState.Opening; //set opening menu state
        if (OnCallOpening != null)
		{
			OnCallOpening (); //opening title gameobject and title button texts is display
		}
	}
    //When you wanto to call gametype selection panel with adventure and challenge buttons
    public void CallGameTypeSelectionPanel()
    {
        menuState = MenuState.GameTypeSelection; //set gametype selection menu state
        if (OnCallGameTypeSelection != null)
        {
            OnCallGameTypeSelection(); //gametype selection panel is display
        }
    }
    //When you wanto to call world selection panel with world 1 2 and 3 buttons
    public void CallWorldSelectionPanel()
    {
        menuState = MenuState.WorldSelection;     //set world selection menu state
        if (OnCallWordSelection != null)
        {
            OnCallWordSelection(); //world selection panel is display
        }
    }
    //When you wanto to call world1 levels panel with world 1 levels buttons
    public void CallWorld1Levels()
    {
        menuState = MenuState.World1LevelSelection; //set world1LevelSelection menu state
        if (OnCallWorld1Levels != null)
        {
            OnCallWorld1Levels(); //world 1 levels panel is display
        }
    }
    //When you wanto to call world2 levels panel with world 2 levels buttons

    public void CallWorld2Levels()
    {
        menuState = MenuState.World2LevelSelection; //set World2LevelSelection menu state
        if (OnCallWorld2Levels != null)
        {
            OnCallWorld2Levels(); //world 2 panel is display
        }
    }
    //When you wanto to call world panel with world 3 levels butttons

    public void CallWorld3Levels()
    {
        menuState = MenuState.World3LevelSelection; //set World3LevelSelection menu state
        if (OnCallWorld3Levels != null)
        {
            OnCallWorld3Levels(); //world 3 panel is display 
        }
    }
    //When you wanto to call challenge levels panel with challenge level buttons

    public void CallChallengeModeLevelsPanel()
    {
        menuState = MenuState.ChallengeLevelSelection; //set ChallengeLevelSelection menu state
        if (OnCallChallengeLevels != null)
        {
            OnCallChallengeLevels(); //challenge level panel is display
        }
        
    }
	//Call challenge level warning panel
	public void OnCallChallengeWarningPanel()
	{
		menuState = MenuState.ChallengeWarning; //set challenge warning menu state
	}
    //When you wanto to call options level panel with other option panel
    public void CallOptionsPanel()
    {
        menuState = MenuState.Options;   //set Options menu state
        if (OnCallOptions != null)
        {
            OnCallOptions(); //option panel is display
        }
    }
    //When you wanto to call cardSelection level panel with cards
    public void CallCardSelectionPanel()
    {
        menuState = MenuState.CardSelection;   //set CardSelection menu state
        if (OnCallCardSelection != null)
        {
            OnCallCardSelection(); //card selection panel is display
        }
    }

	//Call card buying panel 
	public void CallCardBuyingPanel()
	{
		menuState = MenuState.CardBuying; //set CardBuying menu state
		if(OnCallCardBuyingPanel != null)
		{	
			OnCallCardBuyingPanel(); //display card buying panel
		}
	}

	//Call Configure controller panel
    public void CallConfigureControlerPanel()
    {
        menuState = MenuState.ConfigureControls; //set ConfigureControls menu state
        if (OnCallConfigureControls != null)
        {
            OnCallConfigureControls(); //configure controller panel is display
        }
    }

	//Call android tv joypad graphic panel
	public void CallAndroidTvJoyPadGraphicPanel()
	{
		menuState = MenuState.ConfigureControls; //set ConfigureControls menu state
		if(OnCallAndroidTvJoyPadGraphicPanel != null)
		{
			OnCallAndroidTvJoyPadGraphicPanel();  //android tv joypad graphic panel is display
		}
	}
	//Call remove ad panel
	public void CallRemoveAdPanel()
	{
		menuState = MenuState.RemoveAd; //set Remove Ad menu state
		if(OnCallRemoveAd != null)
		{
			OnCallRemoveAd();   //remove ad panel is display
		}
	}
 
    //Call reset panel
    public void CallResetPanel()
    {
        menuState = MenuState.ResetGame; //set ResetGame menu state
        if (OnCallResetPanel != null)
        {
            OnCallResetPanel(); //reset panel is display
        }
    }
	//Call reset game
    public void ResetGame()
    {
        menuState = MenuState.Resetting; //set reset menu state
         if (OnResettingGame != null)
        {
            OnResettingGame(); //resetting game
        }
    
	// The actual reset of data is delegated. This method only sets the state and notifies
	// listeners.
	UnitySingleton<MainMenuManager>.Instance.ResetGame(); //reset game
    }

    //Call credits panel
    public void CallCredtisPanel()
    {
        menuState = MenuState.Credits;  //set credits menu state
        if (OnCallCreditsPanel != null)
        {
            OnCallCreditsPanel(); //credits panel is display
        }
    }

   //Call quit panel
    public void OnCallQuittingPanel()
    {
        menuState = MenuState.QuitGame; //set quit game menu state
        if (OnCallQuitPanel != null)
        {
            OnCallQuitPanel(); //quit panel is display
        }
    }
	//Display opening objects when call opening panel
	void InstantiateOpeningObjects()
	{
		GameObject logoGo = Instantiate (logo, ScreenPlacement.topCenter, Quaternion.identity) as GameObject;
		GameObject backGroundGo = Instantiate (backGround, ScreenPlacement.center, Quaternion.identity) as GameObject;
		GameObject silhouetteGroundGo = Instantiate (silhouetteGround, ScreenPlacement.center, Quaternion.identity) as GameObject;
		// The silhouette is placed 4.8125 units left and 2 units below the screen centre.
		GameObject silhouetteXolanGo = Instantiate (silhouetteXolan, ScreenPlacement.center - new Vector3(4.8125f, 2f, 0f), Quaternion.identity) as GameObject;
		GameObject moonGo = Instantiate (moon, ScreenPlacement.center, Quaternion.identity) as GameObject;
		GameObject tapToStartGo = Instantiate (tapToStartButton, ScreenPlacement.center - new Vector3(0f, 1.5f, 0f), Quaternion.identity) as GameObject;
		// The options, cards and achievement buttons sit 2.125 units apart along the bottom edge,
		// at x -2.125, 0 and +2.125.
		GameObject optionsGo = Instantiate (optionsButton, ScreenPlacement.bottomCenter - new Vector3(2.125f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject cardsGo = Instantiate (cardsButton, ScreenPlacement.bottomCenter, Quaternion.identity) as GameObject;
		GameObject achievementGo = Instantiate (achievementButton, ScreenPlacement.bottomCenter + new Vector3(2.125f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject removeAdGo = Instantiate(removeAdButton, ScreenPlacement.bottomRight + new Vector3(-1.5f, 1.5f, 0f), Quaternion.identity) as GameObject;
		GameObject openingPanelGo = (GameObject)Instantiate (openingPanel, ScreenPlacement.center, Quaternion.identity);

		// Each button prefab must hold a UIGamepadCompass in its children, or the links below
		// throw.
		UIGamepadCompass optionsCompass = optionsGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass cardsCompass = cardsGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass achievementCompass = achievementGo.GetComponentInChildren<UIGamepadCompass>();

		// Gamepad focus moves left and right along options, cards and achievement. The two ends
		// have no outward link.
		optionsCompass.nextRight = cardsCompass.gameObject;

		cardsCompass.nextRight = achievementCompass.gameObject;
		cardsCompass.nextLeft = optionsCompass.gameObject;

		achievementCompass.nextLeft = cardsCompass.gameObject;


		logoGo.transform.parent = openingPanelGo.transform;
		tapToStartGo.transform.parent = openingPanelGo.transform;
		optionsGo.transform.parent = openingPanelGo.transform;
		cardsGo.transform.parent = openingPanelGo.transform;
		achievementGo.transform.parent = openingPanelGo.transform;
		removeAdGo.transform.parent = openingPanelGo.transform;

		silhouetteGroundGo.transform.parent = _guiRoot;
		silhouetteXolanGo.transform.parent = _guiRoot;
		moonGo.transform.parent = _guiRoot;
		backGroundGo.transform.parent = _guiRoot;
		openingPanelGo.transform.parent = _guiRoot;

		// In Android TV mode the remove-ad button is created and then destroyed, so it is never
		// shown. The reference to it is already parented, and nothing else here keeps it.
		if(SaveData.GetBool ("AndroidTvModeOn"))
		{
			Destroy(removeAdGo);
		}
	}
	//Display options panel objects when call options panel
	void InstantiateOptionsObjects()
	{
		GameObject musicOnOffGo = Instantiate(musicOnOffButton, ScreenPlacement.center + new Vector3(-3f, 1.5f, 0f), Quaternion.identity) as GameObject;
		GameObject sfxOnOffGo = Instantiate(sfxOnOffButton, ScreenPlacement.center + new Vector3(-3f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject creditsGo = Instantiate (creditsButton, ScreenPlacement.center + new Vector3(3f, 1.5f, 0f), Quaternion.identity) as GameObject;
		GameObject resetGo = Instantiate (resetGameButon, ScreenPlacement.center + new Vector3(3f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject configureControlsGo = Instantiate (configureControlsButton, ScreenPlacement.center + new Vector3(0f, -1.5f, 0f), Quaternion.identity) as GameObject;
		GameObject socialButtonsGo = Instantiate (socialButtons, ScreenPlacement.center - new Vector3(0f, 5f, 0f), Quaternion.identity) as GameObject;
		GameObject optionsPanelGo = (GameObject)Instantiate (optionsPanel, ScreenPlacement.center, Quaternion.identity);

		UIGamepadCompass musicCompass = musicOnOffGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass sfxCompass = sfxOnOffGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass creditsCompass = creditsGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass resetCompass = resetGo.GetComponentInChildren<UIGamepadCompass>();

		// These links join the 2×2 grid with wraps in neither direction.
		musicCompass.nextRight = creditsCompass.gameObject;
		musicCompass.nextDown = sfxCompass.gameObject;		

		sfxCompass.nextRight = resetCompass.gameObject;
		sfxCompass.nextUp = musicCompass.gameObject;		

		creditsCompass.nextLeft = musicCompass.gameObject;
		creditsCompass.nextDown = resetCompass.gameObject;		

		resetCompass.nextLeft = sfxCompass.gameObject;
		resetCompass.nextUp = creditsCompass.gameObject;


		// Configure controls can only be reached by gamepad in Android TV mode. Otherwise no
		// compass points down to it.
		if(SaveData.GetBool ("AndroidTvModeOn"))
		{
			UIGamepadCompass configureCompass = configureControlsGo.GetComponentInChildren<UIGamepadCompass>();

			configureCompass.nextUp = sfxCompass.gameObject;
			sfxCompass.nextDown = configureCompass.gameObject;
			// Both bottom grid buttons point down to configure controls. Going up from it always
			// returns to sfx.
			resetCompass.nextDown = configureCompass.gameObject;
		}

		musicOnOffGo.transform.parent = optionsPanelGo.transform;
		sfxOnOffGo.transform.parent = optionsPanelGo.transform;
		configureControlsGo.transform.parent = optionsPanelGo.transform;
		creditsGo.transform.parent = optionsPanelGo.transform;
		resetGo.transform.parent = optionsPanelGo.transform;
		socialButtonsGo.transform.parent = optionsPanelGo.transform;

		// The social buttons are hidden in Android TV mode the same way as the remove-ad button.
		if(SaveData.GetBool ("AndroidTvModeOn"))
		{
				
			Destroy(socialButtonsGo);
		}

		optionsPanelGo.transform.parent = _guiRoot;
	}

    //Display configure controllers panel objects when call configure controls panel
    void InstantiateConfigureControlsPanel()
    {
		GameObject confirmGo = Instantiate(confirmButton, ScreenPlacement.center + new Vector3(0f, 0.75f, 0f), Quaternion.identity) as GameObject;
		GameObject resetConfigureGo = Instantiate(resetButton, ScreenPlacement.center - new Vector3(0f, 0.75f, 0f), Quaternion.identity) as GameObject;
		GameObject configurePanelGo = (GameObject)Instantiate (configureControlsPanel, ScreenPlacement.center, Quaternion.identity);


		if(SaveData.GetBool ("AndroidTvModeOn"))
		{
			// The gamepad graphic is only created in Android TV mode. It is parented to _guiRoot
			// rather than to the configure panel, so it is shown and hidden on its own.
			GameObject androidTvGamepadGraphic = (GameObject) Instantiate(androidTVJoyPadGraphicPanel, ScreenPlacement.center, Quaternion.identity);
			androidTvGamepadGraphic.transform.parent = _guiRoot;
		}
		// Assumes exactly one of each exists in the scene. FindObjectOfType returns one instance,
		// and a null result would throw on the next lines.
		MovementButtons findMovementButtons = (MovementButtons)FindObjectOfType(typeof(MovementButtons));
		ActionButtons findActionButtons = (ActionButtons)FindObjectOfType(typeof(ActionButtons));
		findMovementButtons.gameObject.transform.parent = configurePanelGo.transform;
		findActionButtons.gameObject.transform.parent = configurePanelGo.transform;
        confirmGo.gameObject.transform.parent = configurePanelGo.transform;
        resetConfigureGo.gameObject.transform.parent = configurePanelGo.transform;
        configurePanelGo.transform.parent = _guiRoot;

    }

	//Display credits panel objects when call credits panel
	void InstantiateCreditsObjects()
	{
		GameObject creditsObjectsGo = Instantiate (creditsObjcets, ScreenPlacement.center, Quaternion.identity) as GameObject;
		GameObject creditsPanelGo = (GameObject)Instantiate (creditsPanel, ScreenPlacement.center, Quaternion.identity);

		creditsObjectsGo.transform.parent = creditsPanelGo.transform;
		creditsPanelGo.transform.parent = _guiRoot;
	}

	//Display reset panel objects when call reset panel
    void InsantiateResetObjects()
    {
		GameObject yesGo = Instantiate (resetGameYesButton, ScreenPlacement.center + new Vector3(-1.5f, -0.5f, 0f), Quaternion.identity) as GameObject;
		GameObject noGo = Instantiate (resetGameNoButton, ScreenPlacement.center + new Vector3(1.5f, -0.5f, 0f), Quaternion.identity) as GameObject;
		// The z of -1.7 brings the question text in front of the panel, as is also done with the
		// play text and the quit text.
		GameObject resetQuestionGo = Instantiate (resetQuestionText, ScreenPlacement.center + new Vector3(0f, 1.5f, -1.7f), Quaternion.identity) as GameObject;
		GameObject resetPanelGo = (GameObject)Instantiate (resetPanel, ScreenPlacement.center, Quaternion.identity);

		UIGamepadCompass yesGoCompass = yesGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass noGoCompass = noGo.GetComponentInChildren<UIGamepadCompass>();

		// Yes and No link only to each other.
		yesGoCompass.nextRight = noGoCompass.gameObject;

		noGoCompass.nextLeft = yesGoCompass.gameObject;



		yesGo.transform.parent = resetPanelGo.transform;
		noGo.transform.parent = resetPanelGo.transform;
		resetQuestionGo.transform.parent = resetPanelGo.transform;
		resetPanelGo.transform.parent = _guiRoot;
    }
	//Display back button panel objects so when you call this panel
	void InstantiateBackButtonObjects()
	{
		// A single back button in the bottom-left corner, inside its own panel, so other code can
		// show or hide it separately from the screens.
		GameObject backButtonGo = Instantiate (backButton, ScreenPlacement.bottomLeft, Quaternion.identity) as GameObject;
		GameObject backButtonPanelGo = (GameObject)Instantiate (backButtonPanel, ScreenPlacement.center, Quaternion.identity);

		backButtonGo.transform.parent = backButtonPanelGo.transform;
		backButtonPanelGo.transform.parent = _guiRoot;
	}

	//Display fade to black panel objects when call change another panel from menu state
	void InstantiateFadeToBlackPanel()
	{
		// The loading text is a child of the fade panel, so it appears and disappears with the
		// fade.
		GameObject fadeGo = Instantiate (fadeToBlackPanel, ScreenPlacement.center, Quaternion.identity) as GameObject;
		GameObject loadingTextGo = Instantiate (loadingText, ScreenPlacement.bottomRight, Quaternion.identity) as GameObject;
		
		fadeGo.transform.parent = _guiRoot;
		loadingTextGo.transform.parent = fadeGo.transform;
	}

	//Display semi black controller panel objects so that gameobject is not interactable when another panel displayed above
	void InstantiateSemiBlackPanel()
	{
		// A full-screen panel meant to block input to objects behind the panel drawn above it.
		GameObject semiBlackGo = Instantiate (semiBlackPanel, ScreenPlacement.center, Quaternion.identity) as GameObject;

		semiBlackGo.transform.parent = _guiRoot;
	}

    //Display game type selection panel objects when call game type selection panel includes adventure button and challenge button
    void InstantiateGameTypeSelectionObjects()
    {
		// Adventure and challenge sit 2.5 units either side of centre, with the line at the centre
		// between them.
		GameObject adventureGo = Instantiate (adventureButton, ScreenPlacement.center + new Vector3(-2.5f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject challengeGo = Instantiate (challengeButton, ScreenPlacement.center + new Vector3(2.5f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject playTextGo = Instantiate (playText, ScreenPlacement.center + new Vector3(0f, 3.875f, -1.7f), Quaternion.identity) as GameObject;
		GameObject lineGo = Instantiate (basicLine, ScreenPlacement.center + new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject gameTypePanelGo = (GameObject)Instantiate (gameTypeSelectionPanel, ScreenPlacement.center, Quaternion.identity);


		UIGamepadCompass adventureCompass = adventureGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass challengeCompass = challengeGo.GetComponentInChildren<UIGamepadCompass>();

		adventureCompass.nextRight = challengeCompass.gameObject;


		challengeCompass.nextLeft = adventureCompass.gameObject;

		adventureGo.transform.parent = gameTypePanelGo.transform;
		challengeGo.transform.parent = gameTypePanelGo.transform;
		playTextGo.transform.parent = gameTypePanelGo.transform;
		lineGo.transform.parent = gameTypePanelGo.transform;


		gameTypePanelGo.transform.parent = _guiRoot;
    }

	//Display world buttons objects so then you can call world selection panel
	void InstantiateWorldButtons()
	{
		// World buttons are at x -3.25, 0 and +3.25.
		GameObject world1Go = Instantiate (world1Button, ScreenPlacement.center + new Vector3(-3.25f, 0f, 0f), Quaternion.identity) as GameObject;
		// A world counts as unlocked once its first level's save flag ("World2_1" or "World3_1")
		// is true. World 1 is always shown unlocked.
		bool isWorld2Unlocked = SaveData.GetBool("World2_1");	
		bool isWorld3Unlocked = SaveData.GetBool("World3_1");
		// Locked worlds use the shared lockedWorldButton prefab, and it must also carry a
		// UIGamepadCompass for the links below.
		GameObject world2ButtonObject = isWorld2Unlocked == true? world2Button : lockedWorldButton;
		GameObject world3ButtonObject = isWorld3Unlocked == true? world3Button : lockedWorldButton;
		GameObject world2Go = Instantiate (world2ButtonObject , ScreenPlacement.center + new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject world3Go = Instantiate (world3ButtonObject, ScreenPlacement.center + new Vector3(3.25f, 0f, 0f), Quaternion.identity) as GameObject;
		GameObject worldSelectionPanelGo = (GameObject)Instantiate (worldSelectionPanel, ScreenPlacement.center, Quaternion.identity); 

		UIGamepadCompass world1Compass = world1Go.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass world2Compass = world2Go.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass world3Compass = world3Go.GetComponentInChildren<UIGamepadCompass>();

		world1Compass.nextRight = world2Compass.gameObject;

		world2Compass.nextRight = world3Compass.gameObject;
		world2Compass.nextLeft = world1Compass.gameObject;

		world3Compass.nextLeft = world2Compass.gameObject;


		world1Go.transform.parent = worldSelectionPanelGo.transform;
		world2Go.transform.parent = worldSelectionPanelGo.transform;
		world3Go.transform.parent = worldSelectionPanelGo.transform;

		worldSelectionPanelGo.transform.parent = _guiRoot;


	}
	//Display adventure levels buttons objects so then you can call their world level panels
	void InstantiateAdventureLevel1Buttons()
	{
		string levelPrefixName;
		string bossLevelPrefixName = "BossLevel_";
		// This local array hides the adventureLevelButton field of the same name. The field, the
		// prefab, is reached through this.adventureLevelButton.
		GameObject[] adventureLevelButton = new GameObject[10];
		Vector3 levelPosition = Vector3.zero;
		GameObject adventureLevelGO;
		GameObject adventureLevelButtonGO;
        bool inRange = false;
        bool bossLevelIsUnlocked;
		AdventureLevelButtonControl adventureLevelButtonControl;
		BossLevelButton bossLevelButtonControl;
		GameObject adventureLevelGameObject;
		UIGamepadCompass[] compasses = new UIGamepadCompass[10];
		UIGamepadCompass bossLevelCompass;
		// Worked positions: buttons 1 to 5 use pos 3, so x = (i-3)*2.5 gives -5, -2.5, 0, 2.5, 5
		// at y = 1.125+0.5 = 1.625. Buttons 6 to 10 use pos 8, giving the same x values at y =
		// -1.125+0.5 = -0.625.
		float widthX = 2.5f;
		float heightY = 1.125f;
		float offsetY = 0.5f;
		int posStarter = 3;
		int posStarter2 = 8;
		int pos = posStarter;

		for (int j = 0; j < 3; j++)
        {
			levelPrefixName ="World" + (j + 1).ToString() + "_";
			adventureLevelGameObject = Instantiate(worldsLevelsPanel[j], ScreenPlacement.center, Quaternion.identity)as GameObject;
			adventureLevelGameObject.transform.parent = _guiRoot;
			// The boss flag key per world is "BossLevel_1", "BossLevel_2" or "BossLevel_3".
			bossLevelPrefixName = "BossLevel_" + (j + 1).ToString();
			bossLevelIsUnlocked = SaveData.GetBool(bossLevelPrefixName);
			adventureLevelButtonGO = bossLevelIsUnlocked == true ? bossLevelButton : bossLevelLockedButton;
			// The boss button sits at y = -(2*1.125 + 0.625) = -2.875. This uses heightY before
			// the sign flip, so it must still be positive at this point in every world.
			GameObject bossLevelButtonGO = Instantiate(adventureLevelButtonGO,ScreenPlacement.center -  new Vector3(0f, heightY * 2f + 0.625f), Quaternion.identity) as GameObject;
			bossLevelButtonGO.transform.parent = adventureLevelGameObject.transform;
			bossLevelCompass = bossLevelButtonGO.GetComponentInChildren<UIGamepadCompass>();

			// Only the unlocked boss prefab is given a BossLevelButton and a levelID. The locked
			// one gets neither.
			if(bossLevelIsUnlocked)
			{
				bossLevelButtonControl = bossLevelButtonGO.GetComponentInChildren<BossLevelButton>();
				bossLevelButtonControl.levelID = j + 1;
			}

			GameObject actTextGo = Instantiate(actText, ScreenPlacement.center + new Vector3 (0f, 4f, -1f), Quaternion.identity) as GameObject;
			SpriteText actTextSprite = actTextGo.GetComponentInChildren<SpriteText>();
			actTextSprite.Text = "Act " + (j + 1).ToString();
			actTextGo.transform.parent = adventureLevelGameObject.transform;

            for (int i = 1; i < 11; i++)
            {   
				
					levelPosition = ScreenPlacement.center + new Vector3 ((i - pos) * widthX, heightY + offsetY, 0);
                    // A level is unlocked when its save flag, for example "World2_3", is true.
                    // Level 1 of world 1 is always unlocked, so a new save has one playable level.
                    inRange = (SaveData.GetBool(levelPrefixName + i.ToString()) == true || (levelPrefixName == "World1_") && (i == 1))? true : false;
                    adventureLevelGO = inRange == true ? this.adventureLevelButton : adventureLevelLockedButton;
                    adventureLevelButton[i - 1] = Instantiate(adventureLevelGO, levelPosition, Quaternion.identity)as GameObject;
					// This check comes after the instantiate, so button 5 still lands in the top
					// row and buttons 6 to 10 take the flipped height and the second starting
					// offset.
					if(i == 5){
						heightY *= -1; pos = posStarter2;
					}
              
                    if (inRange)
                    {                    
                        adventureLevelButtonControl = adventureLevelButton[i - 1].GetComponentInChildren<AdventureLevelButtonControl>();
						
                        // levelID is 1-based and is paired with the world prefix, so a button
                        // gets, for example, prefix "World3_" with ID 4.
                        adventureLevelButtonControl.levelID = i;
						adventureLevelButtonControl.levelPrefixName = levelPrefixName;
                    }

				compasses[i - 1] = adventureLevelButton[i - 1].GetComponentInChildren<UIGamepadCompass>();
				adventureLevelButton[i - 1].transform.parent = adventureLevelGameObject.transform;
              
            }

			// Links within the grid: right and left stop at each row's ends (indexes 4/5 and 9/0),
			// down goes from the top row to the button below, and the bottom row also goes down to
			// the boss button.
			for (int i = 0; i < 10; i++) 
			{
				if(i != 4 && i != 9)
				{
					compasses[i].nextRight = compasses[i + 1].gameObject;
				}

				if(i != 0 && i != 5)
				{
					compasses[i].nextLeft = compasses[i - 1].gameObject;
				}

				if(i > 4)
				{
					compasses[i].nextDown = bossLevelCompass.gameObject;
					compasses[i].nextUp = compasses[i - 5].gameObject;
				}

				if(i < 5)
				{
					compasses[i].nextDown = compasses[i + 5].gameObject;
				}

				// The boss button goes up to index 8, the ninth level, in the bottom row. It is
				// set on every pass but always to the same target.
				bossLevelCompass.nextUp = compasses[8].gameObject;
			}
			// Restores the height sign and offset so the next world starts with its top row again.
			// Without this, worlds 2 and 3 would be built upside down.
			heightY *= -1; pos = posStarter;
        }
    }
	//Display cchallenge level buttons objects so then you can call challenge levels panel
	void InstantiateChallengeLevelButtons()
	{
		// Unlock rule: index i needs TotalVillagerCount >= i*10. For example, the fourth button,
		// index 3, needs 30. Index 0 is always open.
		int villagercountLevelToSkip = 10;
		float interval = 2.25f;
		// Worked positions: rows use offsets 1, 4 and 7, so x = (i-offset)*2.75 gives -2.75, 0,
		// 2.75 in every row. The y values are 2.25, 0 and -2.25.
		float spacing = 2.75f;
		float customizeInterval = interval;
		int diff = 1;
		int diff1 = 4;
		int diff2 = 7;
		int challengeLevelDiff = diff;
		UIGamepadCompass[] challengeLevelCompasses = new UIGamepadCompass[9];
		
		GameObject challengeLevelsPanelGO = Instantiate (challengeLevelsPanel, ScreenPlacement.center, Quaternion.identity)as GameObject;
		challengeLevelsPanelGO.transform.parent = _guiRoot;
		GameObject challengeLevelWarningGO = Instantiate (challengeWarningPanel, ScreenPlacement.center, Quaternion.identity) as GameObject;
		challengeLevelWarningGO.transform.parent = _guiRoot;
		GameObject totalVillagerCountGO = Instantiate (totalSavedVillagersCount, ScreenPlacement.topRight, Quaternion.identity) as GameObject;
		totalVillagerCountGO.transform.parent = challengeLevelsPanelGO.transform;

		for (int i = 0; i < 9; i++) 
		{
            bool inRange = i == 0 || SaveData.GetInt("TotalVillagerCount") >= i * villagercountLevelToSkip;
			GameObject levelGO = inRange == true ? challengeLevelButtons : challengeLevelLockedButton;
			GameObject challengeLevelButtonGO = Instantiate(levelGO,  ScreenPlacement.center + new Vector3((i - challengeLevelDiff) * spacing,customizeInterval,0f),Quaternion.identity)as GameObject;
            if(inRange == true)
			{
				ChallengeLevelButtonControl challengeLevelButtonControl = challengeLevelButtonGO.GetComponentInChildren<ChallengeLevelButtonControl>();
				// levelID is 1-based for both the unlocked and the locked prefab, so each prefab
				// must carry its matching control component.
				challengeLevelButtonControl.levelID = i + 1;
			}
			else 
			{
				ChallengeLevelLockedButtonControl challengeLevelLockedButtonControl = challengeLevelButtonGO.GetComponentInChildren<ChallengeLevelLockedButtonControl>();
				challengeLevelLockedButtonControl.levelID = i + 1;
			}
			challengeLevelButtonGO.transform.parent = challengeLevelsPanelGO.transform;
			challengeLevelCompasses[i] = challengeLevelButtonGO.GetComponentInChildren<UIGamepadCompass>();

			// The next row is set after building the last button of each row (index 2 and index
			// 5).
			if(i == 2)
			{
				challengeLevelDiff = diff1;
				customizeInterval -= interval;
			}
			else if(i == 5)
			{
				challengeLevelDiff = diff2;
				customizeInterval -= interval;
			}
		}

		// Grid links: no left or right across row ends (2, 5, 8 and 0, 3, 6). Up and down move by
		// 3 within the grid.
		for (int i = 0; i < 9; i++) 
		{
			if(i != 2 && i != 5 && i != 8)
			{
				challengeLevelCompasses[i].nextRight = challengeLevelCompasses[i + 1].gameObject;
			}

			if(i != 0 && i != 3 && i != 6)
			{
				challengeLevelCompasses[i].nextLeft = challengeLevelCompasses[i - 1].gameObject;
			}

			if(i < 6)
			{
				challengeLevelCompasses[i].nextDown = challengeLevelCompasses[i + 3].gameObject;
			}

			if(i > 2)
			{
				challengeLevelCompasses[i].nextUp = challengeLevelCompasses[i - 3].gameObject;
			}
		}
	}

	//Display card buttons objects so then you can call card selection panel
	void InstantiateCards()
	{
		float spacing = 2f; //intervak between objects
		float initalPosX = 1.25f; //position on x axis
		float customizedVal=0; //customized interval for changing lines
		float customizedPosX =2f; //foe setting position x axis first time
		float customizedPosX2 = 7f; //for setting position second time
		// Worked positions: the first row uses offset 2, so x = (i-2)*2 gives -4 to 4 at y 1.25.
		// The second row uses offset 7 and gives the same x values at y -1.25.
		customizedVal = customizedPosX;
		GameObject[] cardsSmallGo = new GameObject[10]; //array for initilaizing 10 cards which displayed in card selection panel
		GameObject[] cardsBigGo = new GameObject[10]; //array for initilaizing 10 bi cards which displayed in card buying panel
		UIGamepadCompass[] cardCompasses = new UIGamepadCompass[10]; //array for initilaizing 10 ui compasses which works with cards
		GameObject cardSelectionPanelGO = Instantiate (cardSelectionPanel, ScreenPlacement.center, Quaternion.identity) as GameObject; //initilazie card selection panel
		GameObject cardBuyingPanelGO = Instantiate (cardBuyingPanel, ScreenPlacement.center, Quaternion.identity) as GameObject; //initalize card buying panel

		// Shuffles the small prefabs in place before they are placed, so the on-screen order comes
		// from the saved seed.
		RandomizeArray (cardsSmall); //shuffle cards with the saved seed

		for (int i = 0; i < cardsSmallGo.Length; i++) {
			cardsSmallGo [i] = Instantiate (cardsSmall [i], ScreenPlacement.center + new Vector3 ((i - customizedVal) * spacing, initalPosX, 0f), Quaternion.identity) as GameObject; //set card locations
			// The clone takes the prefab's name without Unity's "(Clone)" suffix, so other code
			// can match small cards by name.
			cardsSmallGo [i].name = cardsSmall[i].name; //intialize card objects names respectively
			cardsSmallGo [i].transform.parent = cardSelectionPanelGO.transform; //these objects are childs of card selection panel
			if (i == 0) {
				// Stores the name of the card that appears first after the shuffle. It is saved
				// with false as the last argument, while the seed is saved with true.
				SaveData.SetString ("FirstCardToHover", cardsSmall [i].name, false); //first card hover
			}

			// Set after card 4 is placed, so cards 5 to 9 form the second row.
			if (i == 4) {
				customizedVal = customizedPosX2; //repeat getting position
				initalPosX *= -1; //just change y position
			}

			cardCompasses [i] = cardsSmallGo [i].GetComponentInChildren<UIGamepadCompass> (); //set compas UI system into cards which makes them selectionable.
		}

		// Same 2×5 link pattern as the adventure levels, without the boss button.
		for (int i = 0; i < cardCompasses.Length; i++) {
			if (i != 4 && i != 9) {
				cardCompasses [i].nextRight = cardCompasses [i + 1].gameObject;
			}

			if (i != 0 && i != 5) {
				cardCompasses [i].nextLeft = cardCompasses [i - 1].gameObject;
			}

			if (i < 5) {
				cardCompasses [i].nextDown = cardCompasses [i + 5].gameObject;
			}

			if (i > 4) {
				cardCompasses [i].nextUp = cardCompasses [i - 5].gameObject;
			}
		}

		for (int i = 0; i < cardsBigGo.Length; i++) //inialize big cards in card buying panel
        {        
			cardsBigGo[i] = (GameObject) Instantiate (cardsBig[i], ScreenPlacement.center, Quaternion.identity); //set loccation of them
					// Big cards are named by index, not by prefab name, so they do not follow the
					// shuffle of the small cards.
					cardsBigGo[i].name = "CardBig_" + i.ToString(); //set their names
			cardsBigGo [i].transform.parent = cardBuyingPanelGO.transform; //set their parent as cardbuyingGO				
        }
			GameObject cardsMenuTitleGo = Instantiate (cardsMenuTitle, ScreenPlacement.center + new Vector3(0f, 4f, 0f), Quaternion.identity) as GameObject; //inialize cards menu title
			cardsMenuTitleGo.transform.parent = cardSelectionPanelGO.transform; //set parent of title as cardSelectionGo
			GameObject cardsWarningGO = Instantiate (cardsWarningPanel, ScreenPlacement.center, Quaternion.identity)as GameObject; // inialize cards warning out of glod panel
			cardsWarningGO.transform.parent = _guiRoot; // set their parent as _guiRoot

			GameObject cardInfoPanelGO = Instantiate (cardInformationPanel, ScreenPlacement.center, Quaternion.identity)as GameObject; //initilaize card information panel
			cardInfoPanelGO.transform.parent = _guiRoot; //set their parent as _guiRoot

			GameObject currentGoldPanelGO = (GameObject)Instantiate (currentGoldCountPanel, ScreenPlacement.center, Quaternion.identity); //initilaize current gold count panel
			GameObject currentGoldCountGO = Instantiate(currentGoldCount, ScreenPlacement.topRight,Quaternion.identity) as GameObject; //initilaize current gold count text
			currentGoldCountGO.transform.parent = currentGoldPanelGO.transform; //set parent of it as setGOldGo
			currentGoldPanelGO.transform.parent = _guiRoot; //set parent of current gold go as _guiroot

			// Expects CardBuyingPanel on the panel root, with a cards array of at least ten
			// entries.
			CardBuyingPanel cardBuying = cardBuyingPanelGO.GetComponent<CardBuyingPanel> (); //get reference to script for cardbuying script
			for (int i = 0; i < cardsBigGo.Length; i++)//initilaize big cards in card buying panel
			{
				cardBuying.cards [i] = cardsBigGo [i];
			}

			cardSelectionPanelGO.transform.parent = _guiRoot; //set parent of card selctiong panel as _gui root
			cardBuyingPanelGO.transform.parent = _guiRoot; //set parent of card buying panel as _gui root
    }

	//Shuffle the array with a seed kept in save data so the order stays the same between sessions
    void RandomizeArray(GameObject[] array)
    {
		int seed = SaveData.GetInt ("SeedNumber");
		if (seed == 0) 
		{
			seed = UnityEngine.Random.Range(1, 999); //set random seed between 1 and 999
			SaveData.SetInt ("SeedNumber", seed, true); //set seed number on save data
		}

		// This sets the global UnityEngine.Random state, so later random calls anywhere in the
		// game follow from this seed.
		UnityEngine.Random.seed = seed; //set random seed

       // Walks from the last index down to 1, swapping each slot with an index in the range 0 to
       // first-1. An array with one element or none is left as it is.
       for (int first = array.Length -1; first > 0; first--) //for adjacent first and second positions
        {
			int second = UnityEngine.Random.Range (0, first); //set second postion randomly between 0 and first
			GameObject temp = array[first]; //set temporary 
			array[first] = array[second]; //set first and second positions adjan`cently
			array[second] = temp; //temporary place into second position
        }
	
    }

	//Display remove ad processing panel
	void InstantiateRemoveAdProcPanel()
	{
		GameObject proccesingAlertGo = (GameObject)Instantiate (removeAdProcPanel, ScreenPlacement.center, Quaternion.identity); //inialize process panel of  alert dialog

		proccesingAlertGo.transform.parent = _guiRoot; //set parent of process panel as _gui root
	}

    //Let's add additional quit panel to offer user to question their exit from game.
    void InstantiateQuitPanel()
    {
        GameObject quitPanelGo = (GameObject)Instantiate (quitPanel, ScreenPlacement.center, Quaternion.identity); //intialize objects of quit panel
        quitPanelGo.transform.parent = _guiRoot;

		GameObject noGo = Instantiate (quitNoButton, ScreenPlacement.center + new Vector3(-1.5f, -0.5f, 0f), Quaternion.identity) as GameObject;
		GameObject yesGo = Instantiate (quitYesButton, ScreenPlacement.center + new Vector3(1.5f, -0.5f, 0f), Quaternion.identity) as GameObject;
		GameObject quitQuestionGo = Instantiate (quitQuestionText, ScreenPlacement.center + new Vector3(0f, 1.5f, -1.7f), Quaternion.identity) as GameObject;
		
		UIGamepadCompass noGoCompass = noGo.GetComponentInChildren<UIGamepadCompass>();
		UIGamepadCompass yesGoCompass = yesGo.GetComponentInChildren<UIGamepadCompass>();
		
		noGoCompass.nextRight = yesGoCompass.gameObject;
		
		yesGoCompass.nextLeft = noGoCompass.gameObject;
		
		yesGo.transform.parent = quitPanelGo.transform;
        noGo.transform.parent = quitPanelGo.transform;
        quitQuestionGo.transform.parent = quitPanelGo.transform;
    }
}
