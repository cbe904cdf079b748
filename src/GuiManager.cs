/*
 * Builds the in-game heads-up display and pause, button-configuration and fade overlays, then
 * keeps them in step with game events and drives the pause/end-of-level menus from input. Awake
 * instantiates the camera, the EZGUI manager and every HUD group, choosing which groups exist from
 * the GameManager level prefix (TimeLevel, BossLevel or any other). OnEnable then subscribes
 * handlers to static events from GameManager, CollectKey and Door that toggle the icons'
 * MeshRenderers. Start replays villagers and chest already saved for the level. Update runs a
 * small state machine on guiState that pauses, resumes, leaves the level or restarts it through
 * GameManager.
 */
using UnityEngine;

public class GuiManager : UnitySingleton<GuiManager>
{
	/// <summary>
	/// States read by Update to decide which keys it reacts to; Loading has no branch there, so
	/// input is ignored once a level change has been requested.
	/// </summary>
	public enum GuiState
	{
		Running,
		Pausing,
		Ending,
		Loading,
		ConfiguringButtons
	}
	
	/// <summary>
	/// Raised from Update when Escape is pressed while configuring buttons, just before the state
	/// drops back to Pausing.
	/// </summary>
	public static event System.Action OnPressedBackButton;

	public GuiState guiState;
	
	/// <summary>
	/// Count of villager slots already shown as rescued, and so the index of the next slot
	/// FoundVillager fills; the arrays below hold three slots.
	/// </summary>
	private int _savedVillager;
	
	/// <summary>
	/// World origin, where Awake places the GUI camera clone.
	/// </summary>
	private Vector3 _guiCamDefaultPosition = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Parent of every HUD group root built in Awake, so the whole HUD can be reached from one
	/// transform.
	/// </summary>
	private Transform _guiRoot;

	/// <summary>
	/// Renderers of the three solid life icons, left to right; hiding one shows the empty
	/// background placed beneath it.
	/// </summary>
	private MeshRenderer[] _lifeIcons = new MeshRenderer[3];
	
	/// <summary>
	/// Sized in InstantiateManaIcons from GameManager.maxManaCount rather than fixed, since an
	/// extra fourth slot may exist.
	/// </summary>
	private MeshRenderer[] _manaIcons;

	/// <summary>
	/// Only assigned when GameManager.extraOneTimeLife is set during Awake.
	/// </summary>
	private MeshRenderer _extraOneTimeLifeIcon;

	/// <summary>
	/// Stays null in TimeLevel, where InstantiateKey creates nothing.
	/// </summary>
	private MeshRenderer _key;
	
	/// <summary>
	/// Rescued-villager renderers, drawn at the same spots as the caged ones below; FoundVillager
	/// swaps which of the pair is enabled.
	/// </summary>
	private MeshRenderer[] _villagersIcon = new MeshRenderer[3];
	
	private MeshRenderer[] _villagerWithCageIcon = new MeshRenderer[3];

	/// <summary>
	/// The empty and full chest renderers share one position and are swapped by FoundChest.
	/// </summary>
	private MeshRenderer _chestEmptyIcon;

	private MeshRenderer _chestIcon;
	
	/////////////////////////////////////
	// Public Members
	/////////////////////////////////////

	public GameObject cam;

	public GameObject ezguiManager;

	public GameObject lifeIconSolid;

	public GameObject lifeIconEmpty;

	public GameObject lifeIconExtra;

	public GameObject manaIconSolid;
	
	public GameObject manaIconEmpty;

	public GameObject key;

	public GameObject villagerIcon;

	public GameObject villagerWithCageIcon;

	public GameObject chestEmpty;

	public GameObject chest;

	public GameObject coinText;

	public GameObject coinIcon;

	public GameObject pauseIcon;

	public GameObject sackIconAndCounter;

	public GameObject challangeCounter;

	public GameObject savedPanel;

	public GameObject resumeButton;

	public GameObject restartButton;

	public GameObject quitButton;

	public GameObject controlsButton;

	public GameObject pauseMenuPanel;

	public GameObject levelName;

	public GameObject confirmButton;

	public GameObject resetButton;

	public GameObject configurePanel;

	public GameObject blackPanel;

	public GameObject fadeToBlack;

	public GameObject loadingText;

	public AudioClip sfxButton;

	/// <summary>
	/// Read-only access to the HUD root so other code can find the instantiated HUD objects.
	/// </summary>
	public Transform guiRoot
	{
		get
		{
			return _guiRoot;
		}
	}

	/// <summary>
	/// Gates the end-of-level input in Update; Awake clears it and only outside code can set it, so
	/// the end menu stays inert until then.
	/// </summary>
	public bool canUseControllerButtons { get; set; }

	/////////////////////////////////////
	// Unity calls
	/////////////////////////////////////

	void Awake()
	{
		// Parents this manager under the object tagged Managers, the same container the EZGUI
		// manager clone joins below.
		ParentToSelectedObject.ParentToObjectWithTag(this.transform, "Managers");
		
		sfxButton = Resources.Load("Audio/InGame/button") as AudioClip;

		// Created before any Instantiate* call, since each of them parents its group to guiRoot.
		_guiRoot = new GameObject("GUI_ROOT").transform;
		
		guiState = GuiState.Running;
		
		canUseControllerButtons = false;

		// The camera prefab is cloned at the origin and moved under the CamerasContainer object.
		GameObject camInstance = (GameObject)GameObject.Instantiate(cam, _guiCamDefaultPosition, Quaternion.identity);
		ParentToSelectedObject.ParentToObjectWithTag(camInstance.transform, "CamerasContainer");
		
		GameObject ezManager = (GameObject)GameObject.Instantiate(ezguiManager);
		ParentToSelectedObject.ParentToObjectWithTag(ezManager.transform, "Managers");

		// The order below only sets sibling order under guiRoot; each group reads GameManager
		// level data on its own, so GameManager must already be usable during this Awake.
		InstantiateLifeIcons();

		InstantiateManaIcons();

		InstantiateKey();

		InstantiateVillagerIcons();

		InstantiateChestIcon();

		InstantiateCoinIcons();

		InstantiatePauseIcon();

		InstantiateSavedPanel();

		InstantiateSackIconAndCounter();

		InstantiateChallengeCounter();

		InstantiatePauseMenuItems();

		InstantiateConfigureMenuItems();

		InstantiateBlackPanels();
	}
	
	void OnEnable()
	{
		// Unity calls OnEnable after Awake, so every renderer the handlers touch already exists
		// when the first event can arrive; OnDisable removes the same handlers so the static
		// events keep no reference to a disabled manager.
		GameManager.OnDecreaseLifeCount += DecreaseLifeCount;
		GameManager.OnIncreaseLifeCount += IncreaseLifeCount;
		GameManager.OnUseExtraLife += UseExtraLife;
	    
		GameManager.OnGetMana += GetMana;
		GameManager.OnUseMana += UseMana;

	    CollectKey.OnPlayerHasTakeTheKey += GetKey;
	    Door.OnPlayerHasUsedTheKey += UseKey;
	    
		GameManager.OnFoundVillager += FoundVillager;
		
		GameManager.OnFoundChest += FoundChest;
		
		GameManager.OnEndOfLevel += EndOfLevel;
	}
	
	void OnDisable()
	{
		GameManager.OnDecreaseLifeCount -= DecreaseLifeCount;
		GameManager.OnIncreaseLifeCount -= IncreaseLifeCount;
		GameManager.OnUseExtraLife -= UseExtraLife;
	    
	    GameManager.OnGetMana -= GetMana;
	    GameManager.OnUseMana -= UseMana;

		CollectKey.OnPlayerHasTakeTheKey -= GetKey;
		Door.OnPlayerHasUsedTheKey -= UseKey;
	    
		GameManager.OnFoundVillager -= FoundVillager;
		
		GameManager.OnFoundChest -= FoundChest;
		
		GameManager.OnEndOfLevel -= EndOfLevel;
	}
	
	void Start()
	{
		// Villager and chest icons only exist outside TimeLevel and BossLevel, so the replay is
		// skipped there to avoid touching null arrays.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName != "TimeLevel" && UnitySingleton<GameManager>.Instance.levelPrefixName != "BossLevel")
		{
			int n = 0;
			// Counts saved villagers among the first three entries; only the count matters, not
			// which ones.
			for(int i=0; i<3; ++i)
			{
				n += UnitySingleton<GameManager>.Instance.villagers[i].savedFoundVillager ? 1 : 0;
			}
			// Fills slots left to right; with villagers 0 and 2 saved, n is 2 and slots 0 and 1
			// show as rescued.
			for(int i=0; i<n; ++i)
			{
				FoundVillager();
			}

			if (UnitySingleton<GameManager>.Instance.savedFoundChest)
			{
				FoundChest();
			}
		}
	}

	void Update()
	{
		// The else-if chain handles one state per frame, so the Escape press that pauses cannot
		// also resume in the same frame.
		if (UnitySingleton<GuiManager>.Instance.guiState == GuiState.Running)
		{
			if(UnitySingleton<InputManager>.Instance.GetButtonDown("Escape"))
			{
				UnitySingleton<GuiManager>.Instance.guiState = GuiState.Pausing;
				UnitySingleton<GameManager>.Instance.PauseGame();
			}
		}
		else if (UnitySingleton<GuiManager>.Instance.guiState == GuiState.Pausing)
		{
			if(UnitySingleton<InputManager>.Instance.GetButtonDown("Escape"))
			{
				UnitySingleton<GuiManager>.Instance.guiState = GuiState.Running;
				UnitySingleton<GameManager>.Instance.ResumeGame();	
			}
		}
		else if(UnitySingleton<GuiManager>.Instance.guiState == GuiState.Ending && canUseControllerButtons)
		{
			// Each choice sets Loading before asking GameManager to change level, so a second
			// press on a later frame finds no matching branch and cannot start another load.
			if (UnitySingleton<InputManager>.Instance.JumpButtonDown())
			{
				guiState = GuiState.Loading;
			    UnitySingleton<GameManager>.Instance.LoadNextLevel();
			}
			else if (UnitySingleton<InputManager>.Instance.FireButtonDown() || UnitySingleton<InputManager>.Instance.GetButtonDown("Escape"))
			{
				guiState = GuiState.Loading;
				UnitySingleton<GameManager>.Instance.LoadMainMenu();
			}
			else if (UnitySingleton<InputManager>.Instance.SpellAttackButtonDown())
			{
				guiState = GuiState.Loading;
				UnitySingleton<GameManager>.Instance.RestartLevel();
			}
		}
		else if (UnitySingleton<GuiManager>.Instance.guiState == GuiState.ConfiguringButtons)
		{
			if(UnitySingleton<InputManager>.Instance.GetButtonDown("Escape"))
			{
			    // Listeners hear the back press first; the state then returns to Pausing without
			    // ResumeGame, so the game stays paused in the pause menu.
			    if (OnPressedBackButton != null)
			    {
			        OnPressedBackButton();
			    }

				guiState = GuiState.Pausing;
			}
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		// Losing the app (pause or focus loss) goes through the guarded PauseGame below rather
		// than straight to GameManager.
		if (pause)
		{
		    PauseGame();    
		}
	}

	void OnApplicationFocus(bool focus)
	{
		if (!focus) 
		{
			PauseGame();
		}
	}

	/////////////////////////////////////
	// Private Members
	/////////////////////////////////////

	void InstantiateLifeIcons()
	{
		// Life icon k sits at topLeft plus (0.125 + 0.625k, 0), so the third is at x 1.375; the
		// empty backgrounds are raised by 0.0625.
		Vector3 offsetX = new Vector3(0.125f, 0, 0);
		GameObject lifeIcon1Background = (GameObject)GameObject.Instantiate(lifeIconEmpty, ScreenPlacement.topLeft + new Vector3(0, 0.0625f, 0) + offsetX, Quaternion.identity);
		GameObject lifeIcon2Background = (GameObject)GameObject.Instantiate(lifeIconEmpty, ScreenPlacement.topLeft + new Vector3(0.625f, 0.0625f, 0) + offsetX, Quaternion.identity);
		GameObject lifeIcon3Background = (GameObject)GameObject.Instantiate(lifeIconEmpty, ScreenPlacement.topLeft + new Vector3(1.25f, 0.0625f, 0) + offsetX, Quaternion.identity);

		GameObject lifeIcon1 = (GameObject)GameObject.Instantiate(lifeIconSolid, ScreenPlacement.topLeft + offsetX, Quaternion.identity);
		_lifeIcons[0]  = lifeIcon1.GetComponentInChildren<MeshRenderer>();
		GameObject lifeIcon2 = (GameObject)GameObject.Instantiate(lifeIconSolid, ScreenPlacement.topLeft + new Vector3(0.625f, 0, 0) + offsetX, Quaternion.identity);
		_lifeIcons[1]  = lifeIcon2.GetComponentInChildren<MeshRenderer>();
		GameObject lifeIcon3 = (GameObject)GameObject.Instantiate(lifeIconSolid, ScreenPlacement.topLeft + new Vector3(1.25f, 0, 0) + offsetX, Quaternion.identity);
		_lifeIcons[2]  = lifeIcon3.GetComponentInChildren<MeshRenderer>();
		
		// Grouping the six clones under one root keeps them together under guiRoot.
		GameObject ROOT = new GameObject("LIFE_ICON_ROOT");
		lifeIcon1Background.transform.parent = ROOT.transform;
		lifeIcon2Background.transform.parent = ROOT.transform;
		lifeIcon3Background.transform.parent = ROOT.transform;
		lifeIcon1.transform.parent = ROOT.transform;
		lifeIcon2.transform.parent = ROOT.transform;
		lifeIcon3.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;

		// The fourth life icon continues the spacing at x 1.875 + 0.125 and has no empty
		// background, so hiding it leaves nothing behind.
		if (UnitySingleton<GameManager>.Instance.extraOneTimeLife)
		{
			GameObject lifeIcon4 = (GameObject)GameObject.Instantiate(lifeIconExtra, ScreenPlacement.topLeft + new Vector3(1.875f, 0, 0) + offsetX, Quaternion.identity);
			_extraOneTimeLifeIcon = lifeIcon4.GetComponentInChildren<MeshRenderer>();
			lifeIcon4.transform.parent = ROOT.transform;
		}
	}

	void InstantiateManaIcons()
	{
		// Slots 0 to 2 are always filled and slot 3 only with extraMana; the loops here and in
		// GetMana touch every slot, so each needs a renderer, which holds when maxManaCount is 3,
		// or 4 with extraMana.
		_manaIcons = new MeshRenderer[UnitySingleton<GameManager>.Instance.maxManaCount];
		
		Vector3 offsetX = new Vector3(0.125f, 0, 0);
		// Mana sits one row below the lives (y -0.625), each solid icon exactly over its
		// background, spaced 0.625 from x 0.1875.
		GameObject manaIcon1Background = (GameObject)GameObject.Instantiate(manaIconEmpty, ScreenPlacement.topLeft + new Vector3(0.0625f, -0.625f, 0) + offsetX, Quaternion.identity);
		GameObject manaIcon2Background = (GameObject)GameObject.Instantiate(manaIconEmpty, ScreenPlacement.topLeft + new Vector3(0.6875f, -0.625f, 0) + offsetX, Quaternion.identity);
		GameObject manaIcon3Background = (GameObject)GameObject.Instantiate(manaIconEmpty, ScreenPlacement.topLeft + new Vector3(1.3125f, -0.625f, 0) + offsetX, Quaternion.identity);
		
		GameObject manaIcon1 = (GameObject)GameObject.Instantiate(manaIconSolid, ScreenPlacement.topLeft + new Vector3(0.0625f, -0.625f, 0) + offsetX, Quaternion.identity);
		_manaIcons[0]  = manaIcon1.GetComponentInChildren<MeshRenderer>();
		GameObject manaIcon2 = (GameObject)GameObject.Instantiate(manaIconSolid, ScreenPlacement.topLeft + new Vector3(0.6875f, -0.625f, 0) + offsetX, Quaternion.identity);
		_manaIcons[1]  = manaIcon2.GetComponentInChildren<MeshRenderer>();
		GameObject manaIcon3 = (GameObject)GameObject.Instantiate(manaIconSolid, ScreenPlacement.topLeft + new Vector3(1.3125f, -0.625f, 0) + offsetX, Quaternion.identity);
		_manaIcons[2]  = manaIcon3.GetComponentInChildren<MeshRenderer>();
		
		GameObject ROOT = new GameObject("MANA_ICON_ROOT");
		manaIcon1Background.transform.parent = ROOT.transform;
		manaIcon2Background.transform.parent = ROOT.transform;
		manaIcon3Background.transform.parent = ROOT.transform;
		manaIcon1.transform.parent = ROOT.transform;
		manaIcon2.transform.parent = ROOT.transform;
		manaIcon3.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
		
		if (UnitySingleton<GameManager>.Instance.extraMana)
		{
			GameObject manaIcon4Background = (GameObject)GameObject.Instantiate(manaIconEmpty, ScreenPlacement.topLeft + new Vector3(1.9375f, -0.625f, 0) + offsetX, Quaternion.identity);
			GameObject manaIcon4 = (GameObject)GameObject.Instantiate(manaIconSolid, ScreenPlacement.topLeft + new Vector3(1.9375f, -0.625f, 0) + offsetX, Quaternion.identity);
			_manaIcons[3]  = manaIcon4.GetComponentInChildren<MeshRenderer>();
			manaIcon4Background.transform.parent = ROOT.transform;
			manaIcon4.transform.parent = ROOT.transform;
		}
		
		// Unless the saved FullManaOnStartup flag is true, the level starts with every mana slot
		// empty, leaving only the backgrounds visible until GetMana refills them.
		if ( ! SaveData.GetBool("FullManaOnStartup", false))
		{
			for(int i=0; i< _manaIcons.Length; ++i)
			{
				_manaIcons[i].enabled = false;
			}
		}
	}
	
	void InstantiateKey()
	{
		// Because && binds before ||, this is true for every prefix other than TimeLevel, boss
		// levels included whatever their levelID.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName == "BossLevel" && UnitySingleton<GameManager>.Instance.levelID == 3
		    || UnitySingleton<GameManager>.Instance.levelPrefixName != "TimeLevel")
		{
			GameObject keyClone = (GameObject)GameObject.Instantiate(key, ScreenPlacement.topLeft + new Vector3(3.5f, 0, 0), Quaternion.identity);
			_key = keyClone.GetComponentInChildren<MeshRenderer>();
			keyClone.transform.parent = guiRoot;
			// The key starts hidden and only GetKey shows it.
			_key.enabled = false;
		}
	}

	void InstantiateVillagerIcons()
	{
		if(UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel" || UnitySingleton<GameManager>.Instance.levelPrefixName == "BossLevel")
		{
			return;
		}

		// Caged and rescued icons share the three positions at topCenter x -0.5, 0 and 0.5; the
		// rescued set is hidden at the end so each slot starts caged.
		GameObject villager1 = (GameObject)GameObject.Instantiate(villagerWithCageIcon, ScreenPlacement.topCenter + new Vector3(-0.5f, 0, 0), Quaternion.identity);
		_villagerWithCageIcon[0] = villager1.GetComponentInChildren<MeshRenderer>();
		GameObject villager2 = (GameObject)GameObject.Instantiate(villagerWithCageIcon, ScreenPlacement.topCenter + new Vector3(0, 0, 0), Quaternion.identity);
		_villagerWithCageIcon[1] = villager2.GetComponentInChildren<MeshRenderer>();
		GameObject villager3 = (GameObject)GameObject.Instantiate(villagerWithCageIcon, ScreenPlacement.topCenter + new Vector3(0.5f, 0, 0), Quaternion.identity);
		_villagerWithCageIcon[2] = villager3.GetComponentInChildren<MeshRenderer>();
		
		GameObject villager1Saved = (GameObject)GameObject.Instantiate(villagerIcon, ScreenPlacement.topCenter + new Vector3(-0.5f, 0, 0), Quaternion.identity);
		_villagersIcon[0] = villager1Saved.GetComponentInChildren<MeshRenderer>();
		GameObject villager2Saved = (GameObject)GameObject.Instantiate(villagerIcon, ScreenPlacement.topCenter + new Vector3(0, 0, 0), Quaternion.identity);
		_villagersIcon[1] = villager2Saved.GetComponentInChildren<MeshRenderer>();
		GameObject villager3Saved = (GameObject)GameObject.Instantiate(villagerIcon, ScreenPlacement.topCenter + new Vector3(0.5f, 0, 0), Quaternion.identity);
		_villagersIcon[2] = villager3Saved.GetComponentInChildren<MeshRenderer>();
		
		GameObject ROOT = new GameObject("VILLAGERS_ROOT");
		villager1.transform.parent = ROOT.transform;
		villager2.transform.parent = ROOT.transform;
		villager3.transform.parent = ROOT.transform;
		villager1Saved.transform.parent = ROOT.transform;
		villager2Saved.transform.parent = ROOT.transform;
		villager3Saved.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
		
		for(int i=0; i < _villagersIcon.Length; ++i)
		{
			_villagersIcon[i].enabled = false;
		}
	}

	void InstantiateChestIcon()
	{
		if(UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel" || UnitySingleton<GameManager>.Instance.levelPrefixName == "BossLevel")
		{
			return;
		}

		// Both chest clones sit 3 units left of topRight; only the empty one starts visible.
		GameObject chestIconEmptyClone = (GameObject)GameObject.Instantiate(chestEmpty, ScreenPlacement.topRight - new Vector3(3, 0, 0), Quaternion.identity);
		_chestEmptyIcon = chestIconEmptyClone.GetComponentInChildren<MeshRenderer>();
		GameObject chestIconClone = (GameObject)GameObject.Instantiate(chest, ScreenPlacement.topRight - new Vector3(3, 0, 0), Quaternion.identity);
		_chestIcon = chestIconClone.GetComponentInChildren<MeshRenderer>();
		
		GameObject ROOT = new GameObject("CHEST_ROOT");
		chestIconEmptyClone.transform.parent = ROOT.transform;
		chestIconClone.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
		
		_chestIcon.enabled = false;
	}
	
	void InstantiateCoinIcons()
	{
		// Coins are shown in every level type except TimeLevel, boss levels included.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel")
		{
			return;
		}

		// The counter text sits to the right of its icon, 2.125 versus 1.3125 units in from
		// topRight.
		GameObject coinIconClone = (GameObject)GameObject.Instantiate(coinIcon, ScreenPlacement.topRight - new Vector3(2.125f, 0, 0), Quaternion.identity);
		GameObject coinTextClone = (GameObject)GameObject.Instantiate(coinText, ScreenPlacement.topRight - new Vector3(1.3125f, 0, 0), Quaternion.identity);
		
		GameObject ROOT = new GameObject("COIN_ROOT");
		coinIconClone.transform.parent = ROOT.transform;
		coinTextClone.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
	}
	
	/// <summary>
	/// The pause icon is the one HUD element created in every level type.
	/// </summary>
	void InstantiatePauseIcon()
	{
		GameObject pauseIconClone = (GameObject)GameObject.Instantiate(pauseIcon, ScreenPlacement.topRight, Quaternion.identity);
		
		pauseIconClone.transform.parent = guiRoot;
	}

	void InstantiatePauseMenuItems()
	{
		// Items are stacked from the panel centre: name at +3, then buttons 1.375 apart from
		// +1.375 down to -2.75.
		GameObject pauseMenuPanelClone = (GameObject)GameObject.Instantiate(pauseMenuPanel, ScreenPlacement.center, Quaternion.identity);
		GameObject levelNameClone = (GameObject)GameObject.Instantiate(levelName, ScreenPlacement.center + new Vector3(0, 3, 0), Quaternion.identity);
		GameObject resumeButtonClone = (GameObject)GameObject.Instantiate(resumeButton, ScreenPlacement.center + new Vector3(0, 1.375f, 0), Quaternion.identity);
		GameObject restartButtonClone = (GameObject)GameObject.Instantiate(restartButton, ScreenPlacement.center + new Vector3(0, 0, 0), Quaternion.identity);
		GameObject quitButtonClone = (GameObject)GameObject.Instantiate(quitButton, ScreenPlacement.center + new Vector3(0, -1.375f, 0), Quaternion.identity);
		GameObject controlsButtonClone = (GameObject)GameObject.Instantiate(controlsButton, ScreenPlacement.center + new Vector3(0, -2.75f, 0), Quaternion.identity);

		// Each compass lets gamepad navigation move between buttons; targets are the UIButton
		// objects inside the clones, not the clone roots.
		UIGamepadCompass resumeButtonCompass = resumeButtonClone.GetComponentInChildren<UIGamepadCompass>();
	    UIGamepadCompass restartButtonCompass = restartButtonClone.GetComponentInChildren<UIGamepadCompass>();
	    UIGamepadCompass quitButtonCompass = quitButtonClone.GetComponentInChildren<UIGamepadCompass>();
	    UIGamepadCompass controlsButtonCompass = controlsButtonClone.GetComponentInChildren<UIGamepadCompass>();
	    
	    // Links form a vertical chain resume, restart, quit, controls; resume gets no nextUp and
	    // controls no nextDown here, so navigation stops at both ends.
	    resumeButtonCompass.nextDown = restartButtonClone.GetComponentInChildren<UIButton>().gameObject;
	    restartButtonCompass.nextDown = quitButtonClone.GetComponentInChildren<UIButton>().gameObject;
	    restartButtonCompass.nextUp = resumeButtonClone.GetComponentInChildren<UIButton>().gameObject;
	    quitButtonCompass.nextDown = controlsButtonClone.GetComponentInChildren<UIButton>().gameObject;
	    quitButtonCompass.nextUp = restartButtonClone.GetComponentInChildren<UIButton>().gameObject;
	    
	    // The quit button also carries a QuitButtonCompassEdit that is given the same down target
	    // as its compass.
	    quitButtonClone.GetComponentInChildren<QuitButtonCompassEdit>().nextDownObject = controlsButtonClone.GetComponentInChildren<UIButton>().gameObject;    
	    controlsButtonCompass.nextUp = quitButtonClone.GetComponentInChildren<UIButton>().gameObject; 
	    
		// Parenting to the panel makes the title and buttons move and show with it.
		levelNameClone.transform.parent = pauseMenuPanelClone.transform;
		resumeButtonClone.transform.parent = pauseMenuPanelClone.transform;
		restartButtonClone.transform.parent = pauseMenuPanelClone.transform;
		quitButtonClone.transform.parent = pauseMenuPanelClone.transform;
		controlsButtonClone.transform.parent = pauseMenuPanelClone.transform;

		GameObject ROOT = new GameObject("PAUSE_MENU_ROOT");
		pauseMenuPanelClone.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
	}

	void InstantiateConfigureMenuItems()
	{
		// Confirm and reset sit 0.75 above and below the configure panel centre and are parented
		// to it.
		GameObject configurePanelClone = (GameObject)GameObject.Instantiate(configurePanel, ScreenPlacement.center, Quaternion.identity);
		GameObject confirmButtonClone = (GameObject)GameObject.Instantiate(confirmButton, ScreenPlacement.center + new Vector3(0, 0.75f, 0), Quaternion.identity);
		GameObject resetButtonClone = (GameObject)GameObject.Instantiate(resetButton, ScreenPlacement.center + new Vector3(0, -0.75f, 0), Quaternion.identity);
		
		confirmButtonClone.transform.parent = configurePanelClone.transform;
		resetButtonClone.transform.parent = configurePanelClone.transform;
		
		GameObject ROOT = new GameObject("CONFIGURE_ROOT");
		configurePanelClone.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
	}
	
	void InstantiateBlackPanels()
	{
		// Both panels cover the screen centre; loading text is parented to the fade panel so it
		// follows that panel rather than the plain black one.
		GameObject blackPanelClone = (GameObject)GameObject.Instantiate(blackPanel, ScreenPlacement.center, Quaternion.identity);
		GameObject fadeToBlackClone = (GameObject)GameObject.Instantiate(fadeToBlack, ScreenPlacement.center, Quaternion.identity);
		
		GameObject loadingTextClone = (GameObject)GameObject.Instantiate(loadingText, ScreenPlacement.bottomRight, Quaternion.identity);
		loadingTextClone.transform.parent = fadeToBlackClone.transform;
		
		GameObject ROOT = new GameObject("BLACKPANEL_ROOT");
		blackPanelClone.transform.parent = ROOT.transform;
		fadeToBlackClone.transform.parent = ROOT.transform;
		ROOT.transform.parent = guiRoot;
	}
	
	void InstantiateSavedPanel()
	{
		// The saved panel is only built in levels that have villagers and a chest.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel" || UnitySingleton<GameManager>.Instance.levelPrefixName == "BossLevel")
		{
			return;
		}

		GameObject savedPanelClone = (GameObject)GameObject.Instantiate(savedPanel, ScreenPlacement.center, Quaternion.identity);
		
		savedPanelClone.transform.parent = guiRoot;
	}

	void InstantiateSackIconAndCounter()
	{
		// Sack counter and challenge counter are the TimeLevel-only counterparts of the villager
		// and chest icons.
		if (UnitySingleton<GameManager>.Instance.levelPrefixName != "TimeLevel")
		{
			return;
		}

		GameObject sackIconAndCounterClone = (GameObject)GameObject.Instantiate(sackIconAndCounter, ScreenPlacement.topCenter, Quaternion.identity);
		
		sackIconAndCounterClone.transform.parent = guiRoot;
	}

	void InstantiateChallengeCounter()
	{
		if (UnitySingleton<GameManager>.Instance.levelPrefixName != "TimeLevel")
		{
			return;
		}

		GameObject challangeCounterClone = (GameObject)GameObject.Instantiate(challangeCounter, ScreenPlacement.topRight + new Vector3(-2, 0, 0), Quaternion.identity);
		
		challangeCounterClone.transform.parent = guiRoot;
	}

	void PauseGame()
	{
		// Pauses only from Running and never after game over, so repeated focus or pause callbacks
		// cannot pause twice or pause over the end screen.
		if(UnitySingleton<GuiManager>.Instance.guiState == GuiManager.GuiState.Running && ! UnitySingleton<GameManager>.Instance.isGameOver)
		{
			UnitySingleton<GuiManager>.Instance.guiState = GuiState.Pausing;
			UnitySingleton<GameManager>.Instance.PauseGame();
		}
	}
	
	void DecreaseLifeCount()
	{
		// Hides the icon at index lifeCount, so lifeCount must already hold the reduced count:
		// going from 3 to 2 hides _lifeIcons[2], the rightmost; valid only while lifeCount is 0 to
		// 2.
		int lifeIconNumberToChange = UnitySingleton<GameManager>.Instance.lifeCount;
		_lifeIcons[lifeIconNumberToChange].enabled = false;
	}
	
	void IncreaseLifeCount()
	{
		// Shows the icon at lifeCount - 1, so the new count is expected: going from 1 to 2 lights
		// _lifeIcons[1]; lifeCount must be 1 to 3.
		int lifeIconNumberToChange = UnitySingleton<GameManager>.Instance.lifeCount - 1;
		_lifeIcons[lifeIconNumberToChange].enabled = true;
	}

	void UseExtraLife()
	{
		// Expects the extra-life icon created in InstantiateLifeIcons, which happens only when
		// extraOneTimeLife was set.
		_extraOneTimeLifeIcon.enabled = false;
	}
	
	void GetMana()
	{
		// Mana is refilled all at once: every slot is lit, however many were spent.
		for(int i=0; i< _manaIcons.Length; ++i)
		{
			_manaIcons[i].enabled = true;
		}
	}
	
	void UseMana()
	{
		// Same indexing as DecreaseLifeCount: with manaCount already lowered from 3 to 2,
		// _manaIcons[2] is hidden.
		int manaIconNumberToChange = UnitySingleton<GameManager>.Instance.manaCount;
		_manaIcons[manaIconNumberToChange].enabled = false;
	}

	void GetKey()
	{
		// Relies on the key icon built in InstantiateKey, which does not exist in TimeLevel.
		_key.enabled = true;
	}

	void UseKey()
	{
		_key.enabled = false;
	}

	void FoundVillager()
	{
		// Slots fill left to right in discovery order; with three slots, a fourth call would index
		// past the arrays.
		_villagerWithCageIcon[_savedVillager].enabled = false;
		_villagersIcon[_savedVillager].enabled = true;
		_savedVillager++;
	}
	
	void FoundChest()
	{
		_chestEmptyIcon.enabled = false;
		_chestIcon.enabled = true;
	}
	
	void EndOfLevel()
	{
		// Only switches state; Update acts on Ending once canUseControllerButtons is also true.
		guiState = GuiState.Ending;
	}
}
