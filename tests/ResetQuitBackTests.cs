/*
 * Drives the main menu through taps, key presses and axis input, letting simulated time pass
 * between steps so transitions can finish. Each test then checks the results in saved data, in the
 * scene loads recorded in loads, in which panels are shown and in EngineHost's quit, Android-call
 * and error records.
 */
using UnityEngine;
using Xunit;

public class ResetQuitBackTests : MenuTest {
	[Fact]
	public void Reset_YesDeletesEverythingButAdFreeModeAndReloadsTheMenu() {
		SaveData.SetInt("SavedGoldCount", 3000);
		SaveData.SetBool("World2_1", true);
		// Passing true stores this write and the two before it, so the reset has stored data to
		// remove.
		SaveData.SetBool("HasUnlockedADFreeMode", true, true);
		Menu();
		Tap("OptionsButton(Clone)");
		Run(1f);
		Tap("ResetGameButton(Clone)");
		Run(1f);
		Assert.True(In("ResetPanel(Clone)"));
		Tap("ResetGameYesButton(Clone)");
		Run(0.6f);
		// Two MainMenu loads are expected, one from opening the menu and one from the reload after
		// Yes.
		Assert.Equal(new[] { "MainMenu", "MainMenu" }, loads);
		// Restarting checks what reached storage rather than values held in memory.
		Restart();
		Assert.True(SaveData.GetBool("HasUnlockedADFreeMode"));
		Assert.False(SaveData.HasKey("SavedGoldCount") || SaveData.HasKey("World2_1"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void QuitNoReturnsToTheTitleAndQuitYesExitsThroughTheAdManager() {
		Menu();
		Press("Escape");
		Run(1f);
		Assert.True(In("QuitPanel(Clone)"));
		Assert.False(In("OpeningPanel(Clone)"));
		Tap("QuitNoButton(Clone)");
		Run(1f);
		Assert.True(In("OpeningPanel(Clone)"));
		Assert.Equal(GuiManagerMainMenu.MenuState.Opening, GuiManagerMainMenu.Instance.menuState);
		Press("Escape");
		Run(1f);
		Tap("QuitYesButton(Clone)");
		// No time is run after the tap, so the quit request and the exitGame() call must happen
		// during the tap itself.
		Assert.True(EngineHost.quitRequested);
		Assert.Contains("exitGame()", EngineHost.androidCalls);
	}

	[Fact]
	public void EscapeAndTheBackButtonStepBackFromEachPanel() {
		Menu();
		Tap("TapToStartButton(Clone)");
		Run(1f);
		Tap("AdventureButton(Clone)");
		Run(1f);
		Tap("World1Button(Clone)");
		Run(1f);
		// Each Escape steps back one panel, in this order.
		foreach (string panel in new[] { "WorldSelectionPanel(Clone)", "GameTypeSelectionPanel(Clone)", "OpeningPanel(Clone)" }) {
			Press("Escape");
			Run(1f);
			Assert.True(In(panel), panel);
		}
		Tap("OptionsButton(Clone)");
		Run(1f);
		Tap("ResetGameButton(Clone)");
		Run(1f);
		Tap("ResetGameNoButton(Clone)");
		Run(1f);
		Assert.True(In("OptionsPanel(Clone)"));
		Tap("BackButton(Clone)");
		Run(1f);
		Assert.True(In("OpeningPanel(Clone)"));
		// Going back must also remove the overlay panels, not only OptionsPanel.
		Assert.False(In("OptionsPanel(Clone)") || In("BackButtonPanel(Clone)") || In("SemiBlackPanel(Clone)"));
	}

	[Fact]
	public void WithAControllerTheStickMovesFocusAndFire1TapsIt() {
		// Registering one joystick name puts the menu in controller mode.
		EngineHost.joystickNames = new[] { "pad" };
		Menu();
		// The stick is held right for only 0.1 seconds and then centred, so focus moves one step.
		EngineHost.SetAxis("Horizontal", 1);
		Run(0.1f);
		EngineHost.SetAxis("Horizontal", 0);
		Press("Fire1");
		Run(1f);
		Assert.True(In("CardSelectionPanel(Clone)"));
		Press("Escape");
		Run(1f);
		Press("Fire1");
		Run(1f);
		Assert.True(In("OptionsPanel(Clone)"));
		EngineHost.SetAxis("Vertical", -1);
		Run(0.1f);
		EngineHost.SetAxis("Vertical", 0);
		Press("Fire1");
		// No time is run after Fire1, so the mute setting is written during the press.
		Assert.True(SaveData.GetBool("MuteSfx"));
	}
}
