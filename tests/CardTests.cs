/*
 * Checks buying cards in the main menu's card panel. The tests seed gold and card keys in
 * SaveData, open the card list and one card's big view, and tap its buy button. They then check
 * the gold shown, which face of each card is active, and the keys saved.
 */
using UnityEngine;
using Xunit;

public class CardTests : MenuTest {
	/// <summary>
	/// Opens the card panel from the menu and waits a second for it to come in.
	/// </summary>
	static void OpenCards() {
		Menu();
		Tap("CardsButton(Clone)");
		Run(1f);
	}

	static void OpenCard(int id) {
		OpenCards();
		Tap("CardSmall_" + id + "/Front");
		Run(0.5f);
	}

	[Fact]
	public void Cards_BuyingWithEnoughGoldTakesItAndSavesTheCardAndItsPerk() {
		// Card 3 costs 1500 here, so 2000 gold leaves the 500 shown. Restart checks that the spent
		// gold, the card, its HintForHiddenPlaces perk and a card count of 1 carry into a new run.
		SaveData.SetInt("SavedGoldCount", 2000, true);
		OpenCard(3);
		Assert.True(In("CardBuyingPanel(Clone)"));
		Tap("CardBig_3/BuyButton");
		Assert.Equal("500", Find("CurrentGoldCount(Clone)").GetComponent<SpriteText>().Text);
		Assert.True(Find("CardBig_3/Front").activeSelf);
		Assert.False(Find("CardSmall_3").GetComponent<MeshRenderer>().enabled);
		Restart();
		Assert.Equal(500, SaveData.GetInt("SavedGoldCount"));
		Assert.True(SaveData.GetBool("Card_3_Acquired"));
		Assert.True(SaveData.GetBool("HintForHiddenPlaces"));
		Assert.Equal(1, SaveData.GetInt("CurrentCardCount"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void WithTooLittleGoldTheWarningShowsAndNothingIsBought() {
		// 1499 is one gold short of 1500. The warning must show, a click must close it back to
		// CardBuying, and neither card 8 nor ExtraOneTimeLife may be saved.
		SaveData.SetInt("SavedGoldCount", 1499);
		OpenCard(8);
		Tap("CardBig_8/BuyButton");
		Run(0.5f);
		Assert.True(In("CardsWarningPanel(Clone)"));
		EngineHost.PressMouseButton(0);
		Run(0.5f);
		Assert.False(In("CardsWarningPanel(Clone)"));
		Assert.Equal(GuiManagerMainMenu.MenuState.CardBuying, GuiManagerMainMenu.Instance.menuState);
		Assert.Equal(1499, SaveData.GetInt("SavedGoldCount"));
		Assert.False(SaveData.GetBool("Card_8_Acquired") || SaveData.GetBool("ExtraOneTimeLife"));
	}

	[Fact]
	public void TheHelpPanelShowsOnTheFirstVisitOnlyAndBoughtCardsShowTheirFace() {
		// An owned card must show its front in both the big and the small view, with the small
		// card's own renderer off. Card 4, not owned, keeps its back.
		SaveData.SetBool("Card_5_Acquired", true);
		OpenCards();
		Assert.True(In("CardInformationPanel(Clone)"));
		EngineHost.PressMouseButton(0);
		Run(0.5f);
		Assert.False(In("CardInformationPanel(Clone)"));
		Assert.True(Find("CardBig_5/Front").activeSelf);
		Assert.True(Find("CardBig_4/Back").activeSelf);
		Assert.False(Find("CardSmall_5").GetComponent<MeshRenderer>().enabled);
		Assert.True(Find("CardSmall_5/Front").GetComponent<MeshRenderer>().enabled);
		Assert.True(Find("CardSmall_4").GetComponent<MeshRenderer>().enabled);
		// Opening the cards a second time must not show the information panel again.
		OpenCards();
		Assert.False(In("CardInformationPanel(Clone)"));
	}
}
