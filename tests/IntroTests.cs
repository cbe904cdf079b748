/*
 * Plays the Intro scene with level scenes left unbuilt and checks its three ends: the skip button,
 * Y on a controller, and waiting through every panel. Each one records a World1_1 load and sets
 * SeenIntro.
 */
using UnityEngine;
using Xunit;

public class IntroTests : MenuTest {
	[Fact]
	public void Intro_SkipButtonSavesSeenIntroShowsLoadingAndLoadsWorld1_1() {
		EngineHost.LoadScene("Intro");
		Run(2f);
		Tap("SkipButton(Clone)");
		Assert.True(In("LoadingPanel(Clone)"));
		Assert.Equal("Skip", Find("SkipButton(Clone)/SkipText").GetComponent<SpriteText>().Text);
		Run(0.3f);
		Assert.Contains("World1_1", loads);
		// Restart writes the prefs file and resets the engine, so SeenIntro is read back from
		// disk.
		Restart();
		Assert.True(SaveData.GetBool("SeenIntro"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void PressingYSkipsTooAndAControllerChangesTheSkipText() {
		EngineHost.joystickNames = new[] { "pad" };
		EngineHost.LoadScene("Intro");
		Run(0.1f);
		Assert.Equal("Press ''Y'' To Skip", Find("SkipButton(Clone)/SkipText").GetComponent<SpriteText>().Text);
		Press("Y");
		Run(0.3f);
		Assert.Contains("World1_1", loads);
		Assert.True(SaveData.GetBool("SeenIntro"));
	}

	[Fact]
	public void UnskippedIntroShowsEachPanelInTurnThenLoadsWorld1_1() {
		EngineHost.LoadScene("Intro");
		Run(10f);
		Assert.True(In("Panel_3"));
		Assert.False(In("Panel_2"));
		Assert.False(EngineHost.IsBroughtIn(GameObject.Find("Panel_4")));
		// At 29.5 s the last panel has gone out but nothing has loaded yet; the load comes within
		// the next second.
		Run(19.5f);
		Assert.False(In("Panel_7"));
		Assert.DoesNotContain("World1_1", loads);
		Run(1f);
		Assert.Contains("World1_1", loads);
		Assert.True(SaveData.GetBool("SeenIntro"));
	}
}
