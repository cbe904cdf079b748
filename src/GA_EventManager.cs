/*
 * Sends GameAnalytics design events for the current level: player deaths, per-level and total coin
 * counts, chest and villager quests, cards acquired and time spent in the level. Awake records the
 * start time and builds an area name from the scene name, which then tags the events. Every scene
 * load, restart or reset event from GameManager forces the queued events to be submitted.
 */
using UnityEngine;

public class GA_EventManager : MonoBehaviour 
{
    private float _startTime;
    private float _elapsedTime;
    private string _areaName;
    private int _levelId;

    void Awake()
    {
        ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

        _startTime = Time.time;

        // Splits the scene name on '_'. "Level_3" becomes "Level_03", "Level_12" stays "Level_12",
        // and a name with no '_' is used unchanged. When there is an underscore, the part after it
        // must parse as an integer.
        string[] splittedString = SplittedLevelName(Application.loadedLevelName);

        string firstPart = splittedString[0];

        if (splittedString.Length > 1)
        {
            _levelId = int.Parse(SplittedLevelName(Application.loadedLevelName)[1]);

            _areaName = _levelId < 10 ? firstPart + "_0" + _levelId : firstPart + "_" + _levelId;
        }
        else
        {
            _areaName = firstPart;
        }

        GA.SettingsGA.SetCustomArea(_areaName);
    }

    void OnEnable()
    {
        GameManager.PlayerIsDead += PlayerIsDead;
        GameManager.OnEndOfLevel += EndOfLevel;
        CardBigControl.CardInformation += AcquiredCard;
        GameManager.OnLoadLevel += ForceSubmitEvents;
        GameManager.OnLoadMainMenu += ForceSubmitEvents;
        GameManager.OnRestartLevel += ForceSubmitEvents;
        GameManager.OnLoadNextLevel += ForceSubmitEvents;
        GameManager.OnResettingLevel += ForceSubmitEvents;
    }

    void OnDisable()
    {
        GameManager.PlayerIsDead -= PlayerIsDead;
        GameManager.OnEndOfLevel -= EndOfLevel;
        CardBigControl.CardInformation -= AcquiredCard;
        GameManager.OnLoadLevel -= ForceSubmitEvents;
        GameManager.OnLoadMainMenu -= ForceSubmitEvents;
        GameManager.OnRestartLevel -= ForceSubmitEvents;
        GameManager.OnLoadNextLevel -= ForceSubmitEvents;
        GameManager.OnResettingLevel -= ForceSubmitEvents;
    }

    private string[] SplittedLevelName(string levelName)
    {
        char[] splitter = { '_' };
        return levelName.Split(splitter);
    }

    private void PlayerIsDead()
    {
        GA.API.Design.NewEvent("Player:Death");
    }

    private void EndOfLevel()
    {
        int goldCount = GameManager.Instance.goldCount;  
        
        GA.API.Design.NewEvent("CollectedCoin:PerLevel", goldCount);

        // The saved running total, read as stored when this event fires.
        int totalGoldCount = SaveData.GetInt("SavedGoldCount", 0);

        GA.API.Design.NewEvent("CollectedCoin:Total", totalGoldCount);

        if (GameManager.Instance.foundChestState)
        {
            GA.API.Design.NewEvent("InGameQuest:FoundChest");
        }

        // Only villager indices 0, 1 and 2 are checked. An event is sent for each one saved.
        for (int i = 0; i < 3; i++)
		{
			if (GameManager.Instance.GetVillagerStates(i))
            {
                GA.API.Design.NewEvent("InGameQuest:SavedVillager_" + i);
            }
		}

        // Measured from Awake using scaled time, so time spent at a timeScale of 0 is not counted.
        _elapsedTime = Time.time - _startTime;
        GA.API.Design.NewEvent("LevelTime:" + _areaName, _elapsedTime);
    }

    private void AcquiredCard(int cardId, string cardName, int totalCount)
    {
        // The card id is sent as the event value, under an event name built from the card's name.
        GA.API.Design.NewEvent("Cards:" + cardName, cardId);
        GA.API.Design.NewEvent("Cards:Total", totalCount);
    }

    private void ForceSubmitEvents()
    {
        // Flushes queued events before the scene changes.
        GA_Queue.ForceSubmit();
    }
}
