/*
 * Checks the in-level touch controls, the swap between touch buttons and gamepad hints, when the
 * attack buttons first appear in World1_1, and moving a touch button from the pause menu. Each
 * test loads a level, then holds or drags the on-screen control objects through EngineHost. It
 * reads the player's position, the GUI state and the saved positions. A controller is connected or
 * removed by setting EngineHost.joystickNames and running a second.
 */
using UnityEngine;
using Xunit;

// Touch controls, controller detection and the attack buttons' reveal (the keyboard's and gamepad's axes and
// buttons drive the player in LevelTests); from the pause menu: configure the touch buttons.
public class ControlsTests : LevelFlowTest {

	[Fact]
	public void Controls_TouchButtonsAndASwipeDriveThePlayer() {
		Load();
		// Holding the right arrow for half a second must carry the player past x 7.5, and
		// rightButtonDown must be clear again once the hold ends.
		EngineHost.Hold(Find("RightArrowControl"), 0.5f);
		Assert.True(Player.position.x > 7.5f);
		Assert.False(InputManager.Instance.rightButtonDown);
		EngineHost.Hold(Find("JumpControl"), 0.3f);
		Assert.True(Player.position.y > 2);
		At(60.5f);
		EngineHost.Hold(Find("AttackControl"), 0.5f);
		// The attack from x 60.5 must crack the box there.
		Assert.Equal("BoxCracked", Find("Box").GetComponentInChildren<SpriteRenderer>().sprite.name);
		EngineHost.Hold(Find("LeftArrowControl"), 0.2f);
		Assert.True(Player.position.x < 60);
		At(30, 3);
		Assert.Equal(3, Player.position.y, 2);
		// The swipe command must bring the player from y 3 down to y 1 within 0.6 seconds.
		Program.Command(new[] { "swipe", "100" });
		Run(0.6f);
		Assert.Equal(1, Player.position.y, 2);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Controls_AControllerSwapsTheTouchButtonsForItsHints() {
		Load();
		EngineHost.joystickNames = new[] { "Gamepad" };
		Run(1);
		// With a pad named, the touch arrow, the jump button and the on-screen tutorial text must
		// be gone, and the pad text and A letter shown. The swipe finger is hidden, and the
		// controls button is disabled and taken out of the quit button's gamepad navigation.
		foreach (string hidden in new[] { "LeftArrow(Clone)", "Jump(Clone)", "TutorialPanel/OnScreenText" }) Assert.Null(GameObject.Find(hidden));
		Assert.NotNull(Find("TutorialPanel/JoypadText"));
		Assert.True(Find("NextLevelButton(Clone)/ALetter").GetComponent<MeshRenderer>().enabled);
		Assert.False(Find("SwipeDownSign/Finger").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("ControlsButton(Clone)").GetComponent<BoxCollider>().enabled);
		Assert.Null(Find("QuitButton(Clone)").GetComponent<UIGamepadCompass>().nextDown);
		// Unplugged, as Unity leaves it: an empty name in the slot.
		EngineHost.joystickNames = new[] { "" };
		Run(1);
		// With an empty name, every swap must be undone, and the quit button's nextDown points to
		// the controls button again.
		Assert.NotNull(Find("LeftArrow(Clone)"));
		Assert.False(Find("NextLevelButton(Clone)/ALetter").GetComponent<MeshRenderer>().enabled);
		Assert.True(Find("ControlsButton(Clone)").GetComponent<BoxCollider>().enabled);
		Assert.Same(Find("ControlsButton(Clone)"), Find("QuitButton(Clone)").GetComponent<UIGamepadCompass>().nextDown);
	}

	[Fact]
	public void Controls_TheAttackButtonsAppearOnTheFirstPlayOfWorld1_1() {
		Load("World1_1");
		// On the first play of World1_1 both attack buttons stay hidden, and confirming the
		// configure panel does not bring them back.
		Assert.Null(GameObject.Find("AttackControl"));
		Assert.Null(GameObject.Find("SpellAttackControl"));
		Assert.True(SaveData.GetBool("PlayedBefore_Level1"));
		Press("Escape");
		Tap("ControlsButton(Clone)");
		Tap("ConfirmButton(Clone)");
		Assert.Null(GameObject.Find("AttackControl"));
		Assert.Null(GameObject.Find("SpellAttackControl"));
		Press("Escape");
		// The attack button must appear once the player reaches x 13 and the spell button at x 60.
		// After PlayedBefore_Level1 is saved, a second load shows both from the start.
		At(13, 3);
		Assert.NotNull(Find("AttackControl"));
		At(60);
		Assert.NotNull(Find("SpellAttackControl"));
		Load("World1_1");
		Assert.NotNull(Find("AttackControl"));
		Assert.NotNull(Find("SpellAttackControl"));
	}

	[Fact]
	public void Configure_FromThePauseMenuATouchButtonIsMovedSavedAndReset() {
		Load();
		Press("Escape");
		Tap("ControlsButton(Clone)");
		// While configuring, the pause panel is hidden and the in-game JumpControl is removed. It
		// must come back after Confirm.
		Assert.Equal(GuiManager.GuiState.ConfiguringButtons, GuiManager.Instance.guiState);
		Assert.True(In("ConfigurePanel(Clone)"));
		Assert.False(In("PauseMenuPanel(Clone)"));
		Assert.Null(GameObject.Find("JumpControl"));
		Vector3 jump = Find("Jump(Clone)").transform.position;
		EngineHost.Drag(Find("JumpConfigure"), new Vector3(-2, 1, 0));
		Tap("ConfirmButton(Clone)");
		Assert.Equal(GuiManager.GuiState.Pausing, GuiManager.Instance.guiState);
		Assert.True(In("PauseMenuPanel(Clone)"));
		Vector3 moved = Find("Jump(Clone)").transform.position;
		// The moved button must end within 0.2 units of its start plus the drag offset.
		Assert.True((moved - jump - new Vector3(-2, 1, 0)).magnitude < 0.2f);
		Assert.Equal(moved, SaveData.GetVector3("JumpConfiguredPosition"));
		Assert.NotNull(Find("JumpControl"));

		Tap("ControlsButton(Clone)");
		Tap("ResetButton(Clone)");
		// Reset deletes the saved key and returns the jump button to where it started. Escape then
		// closes the configure panel back to the Pausing state.
		Assert.False(SaveData.HasKey("JumpConfiguredPosition"));
		Assert.Equal(jump, Find("Jump(Clone)").transform.position);
		Press("Escape");
		Assert.Equal(GuiManager.GuiState.Pausing, GuiManager.Instance.guiState);
		Assert.True(In("PauseMenuPanel(Clone)") && !In("ConfigurePanel(Clone)"));
		Assert.NotNull(Find("JumpControl"));
		Assert.Empty(EngineHost.errors);
	}
}
