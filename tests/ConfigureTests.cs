/*
 * Checks moving the touch buttons from the main menu's configure panel. A drag moves a button,
 * Confirm saves its position under a ConfiguredPosition key, and after Restart the panel shows the
 * saved position. Reset deletes the keys and puts the default positions back.
 */
using UnityEngine;
using Xunit;

public class ConfigureTests : MenuTest {
	static void OpenConfigure() {
		Menu();
		Tap("OptionsButton(Clone)");
		Run(1f);
		Tap("ConfigureControlsButton(Clone)");
		Run(1f);
	}

	static Vector3 Left() {
		return Find("LeftArrow(Clone)").transform.position;
	}

	[Fact]
	public void ConfigureControls_AMovedButtonIsSavedOnConfirmAndPlacedThereNextRun() {
		OpenConfigure();
		Assert.True(In("ConfigureControlsPanel(Clone)"));
		Assert.Null(GameObject.Find("LeftArrowControl"));
		// This is the left arrow's default position. A drag by (1.5, 2) must land it at (-7,
		// -2.5).
		Assert.Equal(new Vector3(-8.4375f, -4.5f, 0), Left());
		EngineHost.Drag(Find("LeftArrowConfigure"), new Vector3(1.5f, 2f, 0));
		Vector3 moved = new Vector3(-7f, -2.5f, 0);
		Assert.Equal(moved, Left());
		Tap("ConfirmButton(Clone)");
		Run(1f);
		Assert.True(In("OptionsPanel(Clone)"));
		Assert.NotNull(GameObject.Find("LeftArrowControl"));
		Assert.Equal(moved, SaveData.GetVector3("LeftArrowConfiguredPosition"));
		// Only the moved button is saved, so the jump key stays absent.
		Assert.False(SaveData.HasKey("JumpConfiguredPosition"));
		Restart();
		OpenConfigure();
		Assert.Equal(moved, Left());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ResetDeletesTheSavedPositionsAndPutsTheButtonsBack() {
		SaveData.SetVector3("JumpConfiguredPosition", new Vector3(5, 1, 0), true);
		OpenConfigure();
		Assert.Equal(new Vector3(5, 1, 0), Find("Jump(Clone)").transform.position);
		Tap("ResetButton(Clone)");
		// Neither the jump key nor its Y-suffixed key may remain, and the jump button returns to
		// its default (8.375, -4.5).
		Assert.False(SaveData.HasKey("JumpConfiguredPosition") || SaveData.HasKey("JumpConfiguredPositionY"));
		Assert.Equal(new Vector3(8.375f, -4.5f, 0), Find("Jump(Clone)").transform.position);
	}
}
