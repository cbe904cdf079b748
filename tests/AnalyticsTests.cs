/*
 * Checks which analytics events GA_EventManager queues and when they are submitted. Queued events
 * are read from EngineHost.analyticsEvents, and a submit appears as a "GA submit: " line in the
 * test log. Each test plays or buys something, checks the exact queued strings, then leaves the
 * scene and looks for the submit lines.
 */
using UnityEngine;
using Xunit;

// Analytics: GA_EventManager's events in the GameAnalytics stand-in's queue, printed when submitted.
public class AnalyticsTests : ServiceTest {
	static bool Queued(string e) { return EngineHost.analyticsEvents.Contains(e); }
	/// <summary>
	/// Matches the whole logged line including its newline, so a shorter event cannot match as the
	/// prefix of a longer one.
	/// </summary>
	bool Submitted(string e) { return log.ToString().Contains("GA submit: " + e + "\n"); }

	[Fact]
	public void Analytics_LevelEndsGoldChestVillagerAndTimeAreQueuedAndSubmittedOnLeaving() {
		Level();
		EngineHost.SetAxis("Horizontal", 1);
		Run(1.1f);
		At(90.5f);
		Strike();
		At(94.5f);
		Strike();
		At(112);
		Run(0.5f);
		int gold = GameManager.Instance.goldCount;
		float t = Time.timeSinceLevelLoad;
		// The first four events must come in this order: per-level gold, total gold, chest,
		// villager 0. The fifth is the level time.
		Assert.True(gold >= 6);
		string[] events = { "[World1_02] Design CollectedCoin:PerLevel " + gold, "[World1_02] Design CollectedCoin:Total " + gold,
			"[World1_02] Design InGameQuest:FoundChest", "[World1_02] Design InGameQuest:SavedVillager_0" };
		Assert.Equal(events, EngineHost.analyticsEvents.GetRange(0, 4));
		Assert.StartsWith("[World1_02] Design LevelTime:World1_02 ", EngineHost.analyticsEvents[4]);
		// The time is the fourth space-separated token, parsed with the invariant culture so a
		// comma decimal separator cannot break it. It must fall within 0.6 seconds before t, which
		// was read after the final half-second Run.
		Assert.InRange(float.Parse(EngineHost.analyticsEvents[4].Split(' ')[3], System.Globalization.CultureInfo.InvariantCulture), t - 0.6f, t);
		// Nothing may be submitted while the player is still in the level.
		Assert.DoesNotContain("GA submit", log.ToString());
		Run(8);
		Tap("MainMenuButton(Clone)");
		Assert.True(Submitted(events[2]) && Submitted(events[3]));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ADeathIsSubmittedWhenTheLevelReloads() {
		Level();
		At(0.5f);
		Run(2.1f);
		// The death must be queued about 2.6 seconds in but submitted only once the level reloads,
		// which happens within three more seconds.
		Assert.True(Queued("[World1_02] Design Player:Death"));
		Assert.False(Submitted("[World1_02] Design Player:Death"));
		Run(3);
		Assert.True(Submitted("[World1_02] Design Player:Death"));
	}

	[Fact]
	public void ACardBuyIsQueuedInTheMenuAndSubmittedWhenALevelIsLeft() {
		// 1500 gold pays for card 3. Both card events carry the MainMenu tag and must stay
		// unsubmitted until a later level is quit.
		SaveData.SetInt("SavedGoldCount", 1500);
		Menu();
		Tap("CardsButton(Clone)");
		Run(1f);
		EngineHost.PressMouseButton(0);
		Run(0.5f);
		Tap("CardSmall_3/Front");
		Run(0.5f);
		Tap("CardBig_3/BuyButton");
		Assert.Equal(new[] { "[MainMenu] Design Cards:HintForHiddenPlaces 3", "[MainMenu] Design Cards:Total 1" }, EngineHost.analyticsEvents);
		Level();
		Press("Escape");
		Run(1);
		Tap("QuitButton(Clone)");
		Run(1);
		Assert.True(Submitted("[MainMenu] Design Cards:HintForHiddenPlaces 3") && Submitted("[MainMenu] Design Cards:Total 1"));
	}
}
