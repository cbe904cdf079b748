/*
 * Checks that starting from the title screen, by a tap or by X on a controller, brings in game
 * type selection. With a controller, Fire1 there then opens world selection.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : MenuTest {
	[Fact]
	public void TitleScreen_TapToStartBringsInGameTypeSelection() {
		Menu();
		Tap("TapToStartButton(Clone)");
		Run(1f);
		Assert.True(In("GameTypeSelectionPanel(Clone)"));
		Assert.False(In("OpeningPanel(Clone)"));
		Assert.True(In("BackButtonPanel(Clone)"));
		Assert.Equal("TAP TO START", Find("TapToStartButton(Clone)/TapToStartText").GetComponent<SpriteText>().Text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void WithAControllerTheStartTextAsksForXAndFocusIsOnAdventure() {
		// Any joystick name switches the start text to the controller prompt.
		EngineHost.joystickNames = new[] { "pad" };
		Menu();
		Run(1f);
		Assert.Equal("PRESS ''X'' TO START", Find("TapToStartButton(Clone)/TapToStartText").GetComponent<SpriteText>().Text);
		Press("X");
		Run(1f);
		Assert.True(In("GameTypeSelectionPanel(Clone)"));
		Press("Fire1");
		Run(1f);
		Assert.True(In("WorldSelectionPanel(Clone)"));
		Assert.Empty(EngineHost.errors);
	}
}
