/*
 * Builds and plays the end-of-level score screen for normal levels. Awake loads sounds and three
 * villager prefabs, creates the score, black and coins panels under a new PANEL_ROOT inside
 * guiRoot, adds the buttons and card hint panels, and sets each chest and villager slot from saved
 * progress. Hidden pieces sit 100 units up on y and are revealed by moving them onto their point.
 * On OnEndOfLevel it either shows the card hint first, whose dismissal event later calls
 * CallScore, or goes straight to ScoreSequence.
 */
using UnityEngine;
using System.Collections;

public class InGameScoreManager : MonoBehaviour {

	//references
	public GameObject inGameScorePanel;
	public GameObject blackPanelScore;
	public GameObject chest;
	public GameObject questionMark;
	public GameObject questionMarkSmall;
	public GameObject coinPanel;
	public GameObject redButton;
	
	public GameObject buttonsPanel;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextLevelButton;
	
	public GameObject cardInformationPanel;

	//locals
	AudioClip _sfxEndOfLevel;
	AudioClip _sfxVillagerFound;
	AudioClip _sfxChestFound;
	AudioClip _sfxPanelMove;
	GameObject[] _villagers = new GameObject[3];
	UIPanel _scorePanel;
	UIPanel _blackPanelScore;
	UIPanel _coinsPanel;
	UIPanel _buttonsPanel;
	UIPanel _cardInformationPanel;
	Transform _chestPoint;
	Transform _coinsPoint;
	Transform[] _windowPoints = new Transform[3];
	GameObject _instantiatedChest;
	GameObject[] _instantiatedVillager = new GameObject[3];
	GameObject[] _instantiatedQuestionMark = new GameObject[3];
	GameObject[] _instantiatedRedButton = new GameObject[3];
	GameObject _instantiatedQuestionMarkSmall;
	
	void Awake() {
		ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");
		
		_sfxEndOfLevel = Resources.Load("Audio/InGame/sfxEndOfLevel") as AudioClip;
		_sfxVillagerFound = Resources.Load("Audio/InGame/sfxVillager") as AudioClip;
		_sfxChestFound = Resources.Load("Audio/InGame/sfxChest") as AudioClip;
		_sfxPanelMove = Resources.Load("Audio/InGame/sfxPanelMove") as AudioClip;
		
		for (int i = 0; i < 3; i++) {
			// For levelID 4 the third path is Villagers/<levelPrefixName>/Level_4_Villager_2; a
			// missing prefab leaves null, which makes Instantiate throw in SetVillagerState.
			_villagers[i] = Resources.Load("Villagers/" + GameManager.Instance.levelPrefixName + "/" + "Level_" + GameManager.Instance.levelID + "_Villager_" + i.ToString()) as GameObject;
		}

		GameObject go = Instantiate(inGameScorePanel,new Vector3(0, 100, -3), Quaternion.identity) as GameObject;
		_scorePanel = go.GetComponent<UIPanel>();		
		
		GameObject s = Instantiate(blackPanelScore, new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
		_blackPanelScore = s.GetComponent<UIPanel>();
		
		// The coins panel, chest and villagers all read positions from these points, so this
		// lookup must come before them.
		_chestPoint = go.transform.FindChild("_Points").FindChild("ChestPoint");
		_coinsPoint = go.transform.FindChild("_Points").FindChild("CoinsPoint");
		_windowPoints[0] = go.transform.FindChild("_Points").FindChild("Window_0_Point");
		_windowPoints[1] = go.transform.FindChild("_Points").FindChild("Window_1_Point");
		_windowPoints[2] = go.transform.FindChild("_Points").FindChild("Window_2_Point");
		
		// The coins panel sits on CoinsPoint but 100 units up until CallCoinsPanel runs.
		GameObject coins = Instantiate(coinPanel, _coinsPoint.position + new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
		_coinsPanel = coins.GetComponent<UIPanel>();
		
		// A single root holds the three panels, so all of them share one parent under guiRoot.
		GameObject root = new GameObject("PANEL_ROOT");
		
		go.transform.parent = root.transform;
		s.transform.parent = root.transform;
		coins.transform.parent = root.transform;
		root.transform.parent = GuiManager.Instance.guiRoot;
		
		InstantiateScoreMenuButtons();
		InstantiateCardInformationPanel();
		
		// Runs after the points are found, so saved progress is already shown when the score panel
		// first appears.
		SetChestState();
		SetVillagerState();
	}
	
	void OnEnable() {
		GameManager.OnEndOfLevel += EndOfLevel;
		// This subscription is what starts the score screen again after the card hint is
		// dismissed.
		InGameCardInformationPanel.OnCardInformationPanelDismiss += CallScore;
	}
	
	void OnDisable() {
		GameManager.OnEndOfLevel -= EndOfLevel;
		InGameCardInformationPanel.OnCardInformationPanelDismiss -= CallScore;
	}
	
	void InstantiateScoreMenuButtons() {
		GameObject b = Instantiate(buttonsPanel, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		_buttonsPanel = b.GetComponent<UIPanel>();
		
		GameObject r =  Instantiate(restartButton, new Vector3(0, -3.5625f, -3.5f), Quaternion.identity) as GameObject;
		r.transform.parent = b.transform;
		
		GameObject m =  Instantiate(mainMenuButton, new Vector3(-2.75f, -3.5625f, -3.5f), Quaternion.identity) as GameObject;
		m.transform.parent = b.transform;
		
		GameObject n =  Instantiate(nextLevelButton, new Vector3(2.75f, -3.5625f, -3.5f), Quaternion.identity) as GameObject;
		n.transform.parent = b.transform;
		
		b.transform.position += new Vector3(0,100,0);
		b.transform.parent = GuiManager.Instance.guiRoot;
	}
	
	void InstantiateCardInformationPanel() {
		GameObject c = Instantiate(cardInformationPanel, ScreenPlacement.center, Quaternion.identity) as GameObject;
		_cardInformationPanel = c.GetComponent<UIPanel>();
		c.transform.parent = GuiManager.Instance.guiRoot;
	}

	/// <summary>
	/// The chest and the small question mark share the chest point; saved progress decides which
	/// one is moved 100 units up out of the slot.
	/// </summary>
	void SetChestState() {
		_instantiatedChest = Instantiate(chest, _chestPoint.position, Quaternion.identity) as GameObject;
		_instantiatedChest.transform.parent = _scorePanel.transform;
		
		_instantiatedQuestionMarkSmall = Instantiate(questionMarkSmall, _chestPoint.position, Quaternion.identity) as GameObject;
		_instantiatedQuestionMarkSmall.transform.parent = _scorePanel.transform;
		
		if (GameManager.Instance.savedFoundChest) {
			_instantiatedQuestionMarkSmall.transform.localPosition += new Vector3(0f, 100f, 0f);
		} else {
			_instantiatedChest.transform.localPosition += new Vector3(0f, 100f, 0f);
		}
	}
	
	void SetVillagerState() {
		for (int i = 0; i < 3; i++) {
			_instantiatedVillager[i] = Instantiate(_villagers[i], _windowPoints[i].position, Quaternion.identity) as GameObject;
			_instantiatedQuestionMark[i] = Instantiate(questionMark, _windowPoints[i].position, Quaternion.identity) as GameObject;
			_instantiatedRedButton[i] = Instantiate(redButton, _windowPoints[i].position, Quaternion.identity) as GameObject;
			
			_instantiatedVillager[i].transform.parent = _scorePanel.transform;
			_instantiatedQuestionMark[i].transform.parent = _scorePanel.transform;
			_instantiatedRedButton[i].transform.parent = _scorePanel.transform;
			
			SpriteRenderer[] sr = _instantiatedVillager[i].GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer s in sr) {
				s.sortingOrder = 0;
				s.gameObject.layer = 12;
			}
			
			// A villager found in an earlier run shows at once; otherwise the villager and its red
			// button move up, leaving the question mark in the window.
			if (GameManager.Instance.villagers[i].savedFoundVillager) {
				_instantiatedQuestionMark[i].transform.localPosition += new Vector3(0f, 100f, 0f);
			} else {
				_instantiatedVillager[i].transform.localPosition += new Vector3(0f, 100f, 0f);
				_instantiatedRedButton[i].transform.position += new Vector3(0f, 100f, 0f);
			}
		}
	}
	
	/// <summary>
	/// Used only when the chest is found this run: the chest is snapped onto its point and the
	/// small question mark is moved away.
	/// </summary>
	void SetEndOfLevelChestState() {
		_instantiatedChest.transform.position = _chestPoint.position;
		_instantiatedQuestionMarkSmall.transform.position += new Vector3(0f, 100f, 0f);
		
		if (_sfxChestFound != null) {
			AudioManager.Instance.PlayOneShot(_sfxChestFound, 1f);
		}
	}
	
	void CallScorePanel() {
		_scorePanel.StartTransition("Bring In Forward");
	}
	
	void CallCoinsPanel() {
		_coinsPanel.StartTransition("Bring In Forward");
	}
	
	void CallMenuButtonsPanel() {
		_buttonsPanel.StartTransition("Bring In Forward");
		
		if (_sfxPanelMove != null) {
			AudioManager.Instance.PlayOneShot(_sfxPanelMove, 1f);
		}
	}

	/// <summary>
	/// Black panel at once, score panel at 1 s, 0.75 s per villager found this run, 0.75 s if the
	/// chest was found, coins 0.75 s later, then buttons after 0.5 s; two villagers and the chest
	/// put the buttons at 1 + 1.5 + 0.75 + 0.75 + 0.5 = 4.5 s.
	/// </summary>
	IEnumerator ScoreSequence() {
		_blackPanelScore.StartTransition("Bring In Forward");
		yield return new WaitForSeconds(1f);
		
		CallScorePanel();

		for (int i = 0; i < 3; i++) {
			// Reads this run's foundVillager, not savedFoundVillager, so a villager found again
			// still gets the wait and the sound.
			if (GameManager.Instance.villagers[i].foundVillager) {
				yield return new WaitForSeconds(.75f);
				_instantiatedQuestionMark[i].transform.localPosition += new Vector3(0f, 100f, 0f);
				_instantiatedVillager[i].transform.position = _windowPoints[i].position;
				_instantiatedRedButton[i].transform.position = _windowPoints[i].position;
				
				if (_sfxVillagerFound != null) {
					AudioManager.Instance.PlayOneShot(_sfxVillagerFound, 1f);
				}
			}
		}
		
		if (GameManager.Instance.foundChest) {
			yield return new WaitForSeconds(.75f);
			SetEndOfLevelChestState();
		}
		
		yield return new WaitForSeconds(.75f);

		CallCoinsPanel();

		yield return new WaitForSeconds(.5f);
		
		CallMenuButtonsPanel();
		GuiManager.Instance.canUseControllerButtons = true;
	}

	IEnumerator CallCardInformationPanel() {
		// The flag is saved before the wait, so the hint is not shown again even if the level is
		// left during that second.
		SaveData.SetBool("ShowedInGameCardInformation", true, false);
		
		yield return new WaitForSeconds(1f);

		InGameCardInformationControl _inGameCardInformationControl =  _cardInformationPanel.gameObject.GetComponentInChildren<InGameCardInformationControl>();
		// Arming the control lets Escape close the hint; the panel is brought in right after.
		_inGameCardInformationControl._startToCheckInputs = true;
		_cardInformationPanel.StartTransition("Bring In Forward");
	}

	void EndOfLevel() {
		if (_sfxEndOfLevel != null) {
			AudioManager.Instance.PlayOneShot(_sfxEndOfLevel, 1f);	
		}
		
		// Hint shows only if never shown, saved gold buys a card (1500) and no cards are owned.
		if (!SaveData.GetBool("ShowedInGameCardInformation", false) && SaveData.GetInt("SavedGoldCount", 0) >= 1500 && SaveData.GetInt("CurrentCardCount", 0) == 0) {
			// ScoreSequence now waits until the hint is dismissed and
			// OnCardInformationPanelDismiss calls CallScore.
			StartCoroutine("CallCardInformationPanel");
		} else {
			CallScore();
		}
	
	}
	
	/// <summary>
	/// Serves both paths, as the direct call from EndOfLevel and as the handler for the hint's
	/// dismissal; it starts the coroutine by name.
	/// </summary>
	void CallScore() {
		StartCoroutine("ScoreSequence");
	}

	
}
