/*
 * Runs the main menu's remove-ads button through the billing plug-in and checks both outcomes. A
 * paid purchase saves HasUnlockedADFreeMode and removes the button and AdManager, now and on the
 * next run, and quitting then makes no AdMob calls. An unpaid one shows its failure text and keeps
 * both.
 */
using UnityEngine;
using Xunit;

// Remove ads: IAPManager's purchase through the billing stand-in (unpaid unless a test arms one).
public class RemoveAdTests : MenuTest {
	static string Status { get { return Find("RemoveAdProcPanel(Clone)/RemoveAdText").GetComponent<SpriteText>().Text; } }

	static void AskToRemoveAds() {
		Menu();
		Tap("RemoveAdButton(Clone)");
		Run(1f);
		// The plug-in call is matched by prefix, whatever product it names.
		Assert.Contains(EngineHost.pluginCalls, c => c.StartsWith("GoogleIAB.purchaseProduct("));
		Assert.True(In("RemoveAdProcPanel(Clone)"));
	}

	[Fact]
	public void RemoveAds_APurchaseSavesTheFlagRemovesButtonAndAdsAndQuittingNeedsNoAd() {
		EngineHost.NextPurchaseSucceeds();
		AskToRemoveAds();
		Assert.Equal("Puchase Completed", Status);
		Assert.Null(GameObject.Find("RemoveAdButton(Clone)"));
		Assert.Null(GameObject.Find("AdManager"));
		Restart();
		Assert.True(SaveData.GetBool("HasUnlockedADFreeMode"));
		Menu();
		Run(10f);
		Assert.Null(GameObject.Find("RemoveAdButton(Clone)"));
		Assert.Null(GameObject.Find("AdManager"));
		Assert.DoesNotContain(EngineHost.pluginCalls, c => c.StartsWith("AdMob"));
		Press("Escape");
		Run(1f);
		Tap("QuitYesButton(Clone)");
		Assert.True(EngineHost.quitRequested);
		// exitGame is the only Android call of the whole test.
		Assert.Equal(new[] { "exitGame()" }, EngineHost.androidCalls);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void UnpaidThePurchaseFailsWithItsTextAndAdsStay() {
		AskToRemoveAds();
		Assert.Equal("Purchase Failed!", Status);
		Assert.NotNull(GameObject.Find("RemoveAdButton(Clone)"));
		Assert.NotNull(GameObject.Find("AdManager"));
		Restart();
		Assert.False(SaveData.GetBool("HasUnlockedADFreeMode"));
	}
}
