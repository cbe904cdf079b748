/*
 * StartUp sends a first run to Intro, and after a restart with SeenIntro saved it sends the game
 * to MainMenu.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void FirstRunLoadsIntroAndLaterRunsLoadMainMenu() {
		EngineHost.LoadScene("StartUp");
		Run(0.1f);
		Assert.Equal("Intro", Application.loadedLevelName);

		SaveData.SetBool("SeenIntro", true, true);
		Restart();
		EngineHost.LoadScene("StartUp");
		Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
