/*
 * Checks the interstitial ad flow when no ad is ever cached. The tests drive scenes with Level,
 * Menu, Run, Press and Tap, count the plugin calls that EngineHost records, and then check those
 * counts, the loaded scene and the saved keys.
 */
using UnityEngine;
using Xunit;

// Ads: AdManager through the ad stand-ins, where nothing is ever cached.
public class AdTests : ServiceTest {
	/// <summary>
	/// Counts recorded plugin calls by prefix, so a name without its argument, such as
	/// showInterstitial, matches every call to that method.
	/// </summary>
	static int Count(string call) { return EngineHost.pluginCalls.FindAll(c => c.StartsWith(call)).Count; }

	[Fact]
	public void Ads_ALevelChangeShowsNoAdWhenNoneIsCached() {
		Level();
		Assert.NotNull(GameObject.Find("AdManager(Clone)"));
		Run(1.5f);
		// Two cache attempts are expected within 1.5 seconds of the level loading. With nothing
		// cached, quitting to MainMenu must show no ad from either network.
		Assert.Equal(2, Count("ChartboostAndroid.cacheInterstitial(InGame)"));
		Press("Escape");
		Run(0.5f);
		Tap("QuitButton(Clone)");
		Run(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Count("ChartboostAndroid.showInterstitial") + Count("AdMobAndroid.displayInterstitial"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void WithNothingCachedChartboostIsRetriedThreeTimesThenAdMobAsked() {
		Menu();
		Run(5.5f);
		// This is the retry timeline the test expects: three cache attempts and no
		// requestInterstitial by 5.5 seconds, a fourth attempt with the first request at 6.5
		// seconds, and one more attempt 32 seconds later.
		Assert.Equal(3, Count("ChartboostAndroid.cacheInterstitial(InGame)"));
		Assert.Equal(0, Count("AdMobAndroid.requestInterstitial"));
		Run(1f);
		Assert.Equal(4, Count("ChartboostAndroid.cacheInterstitial(InGame)"));
		Assert.Equal(1, Count("AdMobAndroid.requestInterstitial"));
		Run(32f);
		Assert.Equal(5, Count("ChartboostAndroid.cacheInterstitial(InGame)"));
	}

	[Fact]
	public void WithAdFreeModeBoughtNoAdIsSetUpOrAskedForInTheNextRun() {
		EngineHost.NextPurchaseSucceeds();
		Menu();
		Tap("RemoveAdButton(Clone)");
		Run(1f);
		Restart();
		EngineHost.LoadScene("StartUp");
		Level();
		Run(8);
		Assert.Null(GameObject.Find("AdManager(Clone)"));
		// Count("AdMob") matches every call whose name starts with AdMob, so any call to that
		// network fails the test.
		Assert.Equal(0, Count("ChartboostAndroid.init") + Count("AdMob"));
		Assert.True(SaveData.GetBool("HasUnlockedADFreeMode"));
	}

	[Fact]
	public void BossLevelsAskForAnAdOnEveryFifthLevelChange() {
		for (int i = 1; i <= 5; i++) {
			EngineHost.LoadScene("BossLevel_1");
			Run(1.2f);
			Press("Escape");
			Tap("QuitButton(Clone)");
			Run(0.6f);
			// i % 5 traces the saved threshold: 1, 2, 3 and 4 after the first four quits, then 0
			// after the fifth.
			Assert.Equal(i % 5, SaveData.GetInt("BossLevelAdRequestThreshold"));
		}
		Assert.Empty(EngineHost.errors);
	}
}
