/*
 * Creates the boss-defeated and boss-text UI panels under the GUI root and starts the text panel's
 * dismiss transition on Start. When a boss dies, BossIsDeath stops the player from taking hits and
 * raises OnBossHasBeenDestoyed. On level 3 it then raises OnFinalBossIsDead and stops. On any
 * other level EndOfLevel shows the defeated panel, raises OnEndOfBossLevel, waits, saves progress
 * and loads the main menu. DedeSaved loads the "TheEnd" level after one second.
 */
using System;
using System.Collections;
using UnityEngine;

public class BossManager : UnitySingleton<BossManager>
{
    public GameObject bossDefatedPanel;
    public GameObject bossTextPanel;

    private UIPanel _bossDefeatedPanel;
    private UIPanel _bosstextPanel;

    /// <summary>
    /// Seconds between showing the defeated panel and saving progress.
    /// </summary>
    private float _waitForEndOfLevel = 4f;

    public static event Action OnEndOfBossLevel;
    public static event Action OnFinalBossIsDead;
    public static event Action OnBossHasBeenDestoyed;

    void Awake()
    {
        GameObject bossDefatedPanelObj = Instantiate(bossDefatedPanel, ScreenPlacement.center + new Vector3(0, 100f), Quaternion.identity) as GameObject;
        bossDefatedPanelObj.transform.parent = GuiManager.Instance.guiRoot;
        _bossDefeatedPanel = bossDefatedPanelObj.GetComponent<UIPanel>();

        GameObject bossTextPanelObj = Instantiate(bossTextPanel, ScreenPlacement.center + new Vector3(0, 1.125f, 0), Quaternion.identity) as GameObject;
        bossTextPanelObj.transform.parent = GuiManager.Instance.guiRoot;
        _bosstextPanel = bossTextPanelObj.GetComponent<UIPanel>();
    }

    void Start()
    {
        // Runs after Awake, so the panel instance already exists.
        _bosstextPanel.StartTransition("Dismiss Back");
    }

    public void BossIsDeath()
    {
        // Turned off first, so the player cannot be hit during the delays that follow.
        GameManager.Instance.playerCanGetHit = false;
        
        if (OnBossHasBeenDestoyed != null)
        {
            OnBossHasBeenDestoyed();
        }

        // On level 3 no save or main-menu load happens here; whatever follows is left to
        // OnFinalBossIsDead listeners.
        if (GameManager.Instance.levelID == 3)
        {
            if (OnFinalBossIsDead != null)
            {
                OnFinalBossIsDead();
            }

            return;
        }

        // From this call, the main menu loads after about 1 s, plus 4 s, plus one frame.
        StartCoroutine("EndOfLevel");
    }

    public void DedeSaved()
    {
        StartCoroutine("TheEnd");
    }

    private IEnumerator TheEnd()
    {
        yield return new WaitForSeconds(1f);

        GameManager.Instance.LoadLevelWithName("TheEnd");
    }

    private IEnumerator EndOfLevel()
    {
        yield return new WaitForSeconds(1f);

        _bossDefeatedPanel.StartTransition("Bring In Forward");

        if (OnEndOfBossLevel != null)
        {
            OnEndOfBossLevel();
        }

        yield return new WaitForSeconds(_waitForEndOfLevel);

        GameManager.Instance.SaveProgress();

        // Waits one frame between saving progress and loading the main menu.
        yield return null;

        GameManager.Instance.LoadMainMenu();
    }
}
