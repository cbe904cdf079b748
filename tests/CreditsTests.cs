/*
 * Checks the main menu's credits and achievements options, driven by a gamepad. Stick nudges an
 * axis for a tenth of a second and then recentres it, so each call is one separate move in the
 * menu. The tests then check the saved achievement key, the opened URL and the PlayGameServices
 * calls.
 */
using Xunit;
using UnityEngine;

public class CreditsTests : MenuTest {
	static void Stick(string axis, float value) {
		EngineHost.SetAxis(axis, value);
		Run(0.1f);
		EngineHost.SetAxis(axis, 0);
		Run(0.1f);
	}

	[Fact]
	public void Credits_ReachedByGamepadReadInfoIsSavedAndTheSoundtrackLinkOpens() {
		EngineHost.joystickNames = new[] { "pad" };
		Menu();
		Press("Fire1");
		Run(1f);
		Stick("Horizontal", 1);
		Stick("Horizontal", 1);
		Press("Fire1");
		Run(1f);
		Assert.True(In("CreditsPanel(Clone)"));
		// Reaching the credits must save the read-info achievement as complete.
		Assert.True(SaveData.GetBool("Achievement_YOUR_ACHIEVEMENT_ID_READ_INFO_HasComplete"));
		Press("Fire1");
		// Fire1 on the credits panel must open exactly one URL.
		Assert.Equal(new[] { "https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER" }, EngineHost.openedUrls);
		Press("Escape");
		Run(1f);
		Assert.True(In("OptionsPanel(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheAchievementsListAsksGameServicesToSignInFirstWhenSignedOut() {
		EngineHost.joystickNames = new[] { "pad" };
		Menu();
		for (int i = 0; i < 3; i++) Stick("Horizontal", 1);
		Press("Fire1");
		Run(0.1f);
		// While signed out, the expected calls are showAchievements followed by two authenticate
		// calls.
		Assert.Equal(new[] { "PlayGameServices.showAchievements", "PlayGameServices.authenticate", "PlayGameServices.authenticate" },
			EngineHost.pluginCalls.FindAll(c => c.StartsWith("PlayGameServices")));

		Restart();
		// After Restart and sign-in, only showAchievements may be called.
		EngineHost.SignInGameServices();
		EngineHost.joystickNames = new[] { "pad" };
		Menu();
		for (int i = 0; i < 3; i++) Stick("Horizontal", 1);
		Press("Fire1");
		Assert.Equal(new[] { "PlayGameServices.showAchievements" }, EngineHost.pluginCalls.FindAll(c => c.StartsWith("PlayGameServices")));
	}
}
