/*
 * Builds the challenge-level end screen and plays it when GameManager raises OnEndOfLevel or
 * TimeLevelManager raises OnTimeOut. Awake loads the sounds, creates the score, black, buttons,
 * time-out and first-time information panels under GuiManager's guiRoot, and finds three stopwatch
 * points; Start then puts one stopwatch on each point, so the points must already exist. Pieces
 * not meant to show yet sit 100 units up on y and are revealed by moving them back onto their
 * point. The end-of-level path runs ScoreSequence as a coroutine, while time-out only brings in
 * two panels.
 */
using UnityEngine;
using System.Collections;

public class ChallengeScoreManager : MonoBehaviour {

	//references
	public GameObject inGameScorePanel;
	public GameObject blackPanelScore;
	public GameObject buttonsPanel;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextLevelButton;
	public GameObject stopwatchfull;
	public GameObject timeOutTextPanel;
	public GameObject informationPanel;

	//Locals
	AudioClip sfxEndOfLevel;
	AudioClip[] sfxStopwatch = new AudioClip[3];
	UIPanel _scorePanel;
	UIPanel _blackPanelScore;
	UIPanel _buttonsPanel;
	UIPanel _instantiatedTimeOutPanel;
	Transform[] _stopWatchPoints = new Transform[3];
	GameObject[] _instantiatedStopwatch = new GameObject[3];
	
	void Awake() {
		ParentToSelectedObject.ParentToObjectWithTag (transform, "Managers");
		
		sfxEndOfLevel = Resources.Load("Audio/InGame/sfxChallengeEndOfLevel") as AudioClip;
		sfxStopwatch[0] = Resources.Load("Audio/InGame/sfxStopWatch_1") as AudioClip;
		sfxStopwatch[1] = Resources.Load("Audio/InGame/sfxStopWatch_2") as AudioClip;
		sfxStopwatch[2] = Resources.Load("Audio/InGame/sfxStopWatch_3") as AudioClip;
		
		// Both panels are created 100 units up on y and stay there until a transition is started
		// on them.
		GameObject s = Instantiate(inGameScorePanel,new Vector3(0, 100, -3), Quaternion.identity) as GameObject;
		_scorePanel = s.GetComponent<UIPanel>();		
		
		GameObject b = Instantiate(blackPanelScore, new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
		_blackPanelScore = b.GetComponent<UIPanel>();
		
		// If the score panel prefab lacks _Points or one of these children, FindChild returns null
		// and the chained call throws.
		_stopWatchPoints[0] = s.transform.FindChild("_Points").FindChild("Stopwatch_0_Point");
		_stopWatchPoints[1] = s.transform.FindChild("_Points").FindChild("Stopwatch_1_Point");
		_stopWatchPoints[2] = s.transform.FindChild("_Points").FindChild("Stopwatch_2_Point");
		
		s.transform.parent = GuiManager.Instance.guiRoot;
		b.transform.parent = GuiManager.Instance.guiRoot;
		
		InstantiateScoreMenuButtons();
		InstantiateTimeOutPanel();
		InstantiateInformationPanel();
	}
	
	void OnEnable() {
		GameManager.OnEndOfLevel += EndOfLevel;
		TimeLevelManager.OnTimeOut += TimeOut;
	}

	void OnDisable() {
		GameManager.OnEndOfLevel -= EndOfLevel;
		TimeLevelManager.OnTimeOut -= TimeOut;
	}
	
	void Start() {
		SetStopwatchesState();
	}
	
	/// <summary>
	/// A stopwatch already saved as achieved stays on its point; the others are shifted 100 units
	/// up in local space until ScoreSequence moves them back.
	/// </summary>
	void SetStopwatchesState() {
		for (int i = 0; i < 3; i++) {
			_instantiatedStopwatch[i] = Instantiate(stopwatchfull, _stopWatchPoints[i].position, Quaternion.identity) as GameObject;
			_instantiatedStopwatch[i].transform.parent = _scorePanel.transform;
			if (!TimeLevelManager.Instance.savedAchievedStopWatch[i]) {
				_instantiatedStopwatch[i].transform.localPosition += new Vector3(0f, 100f, 0f);
			}
		}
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
		
		// The buttons are parented before this shift, so the whole row at y = -3.5625 (x = -2.75,
		// 0, 2.75) moves up with the panel.
		b.transform.position += new Vector3(0,100,0);
		b.transform.parent = GuiManager.Instance.guiRoot;
	}
	
	void InstantiateTimeOutPanel() {
		GameObject t = Instantiate(timeOutTextPanel, ScreenPlacement.center + new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
		_instantiatedTimeOutPanel = t.GetComponent<UIPanel>();
		t.transform.parent = GuiManager.Instance.guiRoot;
	}
	
	void InstantiateInformationPanel() {
		// The flag is written before the panel is created, so the information panel appears only
		// on the first challenge level loaded with this save data.
		if (SaveData.GetBool("PlayedBeforeAnyChallengeLevel", false)) {
			return;
		}
		
		SaveData.SetBool("PlayedBeforeAnyChallengeLevel", true, false);
		
		GameObject i = Instantiate(informationPanel, ScreenPlacement.center, Quaternion.identity) as GameObject;
		i.transform.parent = GuiManager.Instance.guiRoot;
	}
	
	
	void CallScorePanel() {
		_scorePanel.StartTransition("Bring In Forward");
	}
	
	void CallMenuButtonsPanel() {
		_buttonsPanel.StartTransition("Bring In Forward");
	}
	
	/// <summary>
	/// Black panel at once, score panel after 1.5 s, then 0.6 s per stopwatch achieved this run,
	/// then buttons 0.5 s later; with all three achieved the buttons arrive at 1.5 + 3 × 0.6 + 0.5
	/// = 3.8 s.
	/// </summary>
	IEnumerator ScoreSequence() {
		if (sfxEndOfLevel != null) {
			AudioManager.Instance.PlayOneShot(sfxEndOfLevel, 1f);	
		}
		
		_blackPanelScore.StartTransition("Bring In Forward");
		yield return new WaitForSeconds(1.5f);
		
		CallScorePanel();
		
		// A stopwatch that was already saved is already on its point, but it still costs the wait
		// and plays its sound.
		for (int i = 0; i < 3; i++) {
			if (TimeLevelManager.Instance.achievedStopWatch[i]) {
				yield return new WaitForSeconds(.6f);
				_instantiatedStopwatch[i].transform.position = _stopWatchPoints[i].position;
				
				if (sfxStopwatch[i] != null) {
					AudioManager.Instance.PlayOneShot(sfxStopwatch[i], 1f);
				}
			}
		}
		
		yield return new WaitForSeconds(.5f);
		
		CallMenuButtonsPanel();
		// Controller input on the buttons is turned on only after the buttons panel has been
		// called.
		GuiManager.Instance.canUseControllerButtons = true;
	}
	
	void EndOfLevel() {
		// Started by name, so renaming ScoreSequence breaks this without a compile error.
		StartCoroutine("ScoreSequence");
	}
	
	void TimeOut() {
		// Time-out brings in only the black and time-out panels; the score and buttons panels are
		// called only from ScoreSequence.
		_blackPanelScore.StartTransition("Bring In Forward");
		_instantiatedTimeOutPanel.StartTransition("Bring In Forward");
	}

}
