/*
 * Plays World1_2 by teleporting the player, holding axes and pressing buttons for set times, then
 * reads positions, velocities, sprites and GameManager's counters. This Find returns null instead
 * of failing, so tests can assert that boxes, keys, cages and pickups are gone. Press steps 0.04 s
 * by default. ProgressKept restarts the engine on the same prefs file, so chest, villagers and
 * gold are checked in a new run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Moving, attacks, damage, pickups, doors, chest, villagers and kept progress in the level World1_2 (layout in example/LevelScene.cs).
public class LevelTests : GameTest {
	static GameManager Game { get { return GameManager.Instance; } }
	/// <summary>
	/// The player's CharacterController2D, whose State and Velocity the movement tests read.
	/// </summary>
	static CharacterController2D Body { get { return Player.GetComponent<CharacterController2D>(); } }

	// Opens the level and waits out the start-up camera move.
	static void Load() {
		EngineHost.LoadScene("World1_2");
		Run(1.1f);
	}

	static void At(float x, float y = 1) {
		Player.position = new Vector3(x, y, 0);
		// Zeroing the force keeps speed from before the teleport from carrying on.
		Body.SetForce(Vector2.zero);
		Run(0.1f);
	}

	static void Press(string button, float seconds = 0.04f) {
		EngineHost.PressButton(button);
		Run(seconds);
	}

	/// <summary>
	/// The axis stays held after the call until another Axis or SetAxis changes it.
	/// </summary>
	static void Axis(float x, float seconds) {
		EngineHost.SetAxis("Horizontal", x);
		Run(seconds);
	}

	/// <summary>
	/// Returns null for a missing object, which the Assert.Null checks need.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static Sprite SpriteOf(string name) { return Find(name).GetComponentInChildren<SpriteRenderer>().sprite; }

	[Fact]
	public void Move_RunsAndJumpsOntoTheLedge() {
		Load();
		// 0.9 s of running takes the player past x 9 on the ground; one jump lands on the ledge at
		// height 3.
		Axis(1, 0.9f);
		Assert.True(Body.State.IsGrounded && Player.position.x > 9);
		Press("Jump", 0.8f);
		Assert.True(Body.State.IsGrounded);
		Assert.Equal(3, Player.position.y, 2);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Move_OnlyADoubleJumpClearsTheHighWall() {
		Load();
		At(19);
		Axis(1, 0.2f);
		// One jump from x 19 ends on the ground short of 20.6. Two presses 0.4 s apart reach the
		// top at 5, past x 21.
		Press("Jump", 1.2f);
		Assert.True(Player.position.x < 20.6f && Body.State.IsGrounded);
		Press("Jump", 0.4f);
		Press("Jump", 0.5f);
		Axis(0, 0.5f);
		Assert.Equal(5, Player.position.y, 2);
		Assert.True(Player.position.x > 21);
	}

	[Fact]
	public void Move_ThroughTheOneWayPlatformAndOffTheFlippablePlatformWhileItTurns() {
		Load();
		At(30);
		Press("Jump", 1);
		Assert.Equal(3, Player.position.y, 2);
		// Holding down while jumping drops through the one-way platform at 3 back to the ground at
		// 1.
		EngineHost.SetAxis("Vertical", -1);
		Press("Jump", 0.6f);
		Assert.Equal(1, Player.position.y, 2);
		Assert.True(Body.State.IsGrounded);
		EngineHost.SetAxis("Vertical", 0);
		// After 1.2 s at x 102, the player placed at 3.5 rests on the flippable platform at 3.25
		// and within 2 s falls to the ground at 1.
		At(102);
		Run(1.2f);
		At(102, 3.5f);
		Run(0.5f);
		Assert.Equal(3.25f, Player.position.y, 2);
		Run(2);
		Assert.Equal(1, Player.position.y, 2);
	}

	[Fact]
	public void Move_ARisingPlatformGoesUpInPlaceWhenPIsPressed() {
		Load();
		MovingPlatform platform = Find("MovingPlatform").GetComponent<MovingPlatform>();
		// With P pressed, the rising platform is at 215, 20 after one 0.1 s step.
		platform.IsGoingUp = true;
		EngineHost.PressKey(KeyCode.P);
		Run(0.1f);
		Assert.Equal(new Vector3(215, 20, 0), platform.transform.position);
	}

	[Fact]
	public void Move_JumpPadLaunchesAndMudSlowsAndIceSlides() {
		Load();
		// The jump pad at x 35 throws the player above 5, and mud from x 44 holds speed at 2. On
		// the ice from 50.5 speed passes 6.5 after 1.2 s and is still above 4 0.2 s after letting
		// go.
		At(35);
		Axis(1, 0.8f);
		Assert.True(Player.position.y > 5);
		At(44);
		Axis(1, 0.3f);
		Assert.Equal(2, Body.Velocity.x, 2);
		At(50.5f);
		Axis(1, 0.3f);
		Assert.True(Body.Velocity.x < 5);
		Axis(1, 0.9f);
		Assert.True(Body.Velocity.x > 6.5f);
		Axis(0, 0.2f);
		Assert.True(Body.Velocity.x > 4);
	}

	[Fact]
	public void Attack_SwordBreaksTheBoxAndTheLeverLiftsTheGate() {
		Load();
		At(60.5f);
		// The first sword hit cracks the box and the second removes it. The lever at 65.2 lifts
		// Gate_1 to height 6 within 1.5 s, and the player can then run past 70.
		Press("Action", 0.5f);
		Assert.Equal("BoxCracked", SpriteOf("Box").name);
		Press("Action", 0.5f);
		Assert.Null(Find("Box"));
		At(65.2f);
		Press("Action", 1.5f);
		Assert.Equal(6, Find("Gate_1").transform.position.y, 2);
		Axis(1, 1);
		Assert.True(Player.position.x > 70);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Attack_TheSpellNeedsManaTakesOneAndHits() {
		Load();
		At(59);
		// With no mana the first spell leaves the box. After x 9.5 brings mana to three, a spell
		// costs one and breaks the box.
		Press("SpellAttack", 0.5f);
		Assert.NotNull(Find("Box"));
		At(9.5f);
		Assert.Equal(3, Game.manaCount);
		At(59);
		Press("SpellAttack", 0.5f);
		Assert.Equal(2, Game.manaCount);
		Assert.Null(Find("Box"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Damage_HitsTakeLivesAndAtNoneTheLevelReloads() {
		List<string> loads = new List<string>();
		EngineHost.onSceneLoading = loads.Add;
		// Paid so the reload after death is World1_2; the unlock purchase call is still made.
		EngineHost.MarkLevelPaid("World1_2");
		Load();
		// The hazard at x 0.5 takes a life at once and two more within 2.1 s. At none the sprites
		// hide, and within 3 s the level reloads with three lives.
		At(0.5f);
		Assert.Equal(2, Game.lifeCount);
		Run(2.1f);
		Assert.Equal(0, Game.lifeCount);
		Assert.False(Player.Find("_Sprites").gameObject.activeSelf);
		Run(3);
		Assert.Equal(new[] { "World1_2", "World1_2" }, loads);
		Assert.Contains("purchaseUnlockLevel(World1_2)", EngineHost.androidCalls);
		Assert.Equal(3, Game.lifeCount);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Damage_ExtraOneTimeLifeAbsorbsTheFirstHit() {
		SaveData.SetBool("ExtraOneTimeLife", true);
		Load();
		At(0.5f);
		// With the extra life the first hit leaves 3 and the next one 2.
		Assert.Equal(3, Game.lifeCount);
		Run(1);
		Assert.Equal(2, Game.lifeCount);
	}

	[Fact]
	public void Collect_GoldManaKeyAndALifeAfterAHit() {
		Load();
		// 1.1 s right collects six gold, three mana and the key. 2 s left takes a hit and leaves
		// the Life pickup in place, and going back onto it restores 3.
		Axis(1, 1.1f);
		Assert.Equal(6, Game.goldCount);
		Assert.Equal(3, Game.manaCount);
		Assert.Null(Find("Key"));
		Axis(-1, 2);
		Assert.Equal(2, Game.lifeCount);
		Assert.NotNull(Find("Life"));
		Axis(1, 0.5f);
		Assert.Equal(3, Game.lifeCount);
		Assert.Null(Find("Life"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Doors_KeyOpensTheDoorAndTheCaveDoorMovesThePlayer() {
		Load();
		Axis(1, 1.1f);
		At(70);
		// Holding the key, the player passes the door past x 74; without it, the player stops
		// short of 73.1.
		Run(1);
		Assert.Equal("DoorOpened", SpriteOf("KeyDoor").name);
		Assert.True(Player.position.x > 74);
		At(80);
		Axis(0, 0.1f);
		// Touching CaveDoor_A moves the player to x 195 and puts the camera bounds in the second
		// state.
		Program.Command(new[] { "touch", "CaveDoor_A" });
		Run(0.5f);
		Assert.Equal(195, Player.position.x, 1);
		Assert.Equal(CameraBoundsManager.BoundsState.SecondState, CameraBoundsManager.Instance.boundsState);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Camera_FollowsThePlayerStopsAtTheSectionsEdgeAndSwitchesSectionAtTheCaveDoor() {
		Load();
		Transform cam = Camera.main.transform;
		At(30);
		Assert.Equal(30, cam.position.x, 1);
		At(113);
		// Near the right edge the camera's centre stops 5 * aspect short of x 121.
		Assert.Equal(121 - 5 * Camera.main.aspect, cam.position.x, 1);
		At(80);
		Program.Command(new[] { "touch", "CaveDoor_A" });
		Run(0.5f);
		Assert.Equal(195, cam.position.x, 1);
		Program.Command(new[] { "touch", "CaveDoor_B" });
		Run(0.5f);
		// CaveDoor_B brings the camera back to x 80.
		Assert.Equal(80, cam.position.x, 1);
	}

	[Fact]
	public void Doors_TheKeyDoorStaysShutWithoutTheKey() {
		Load();
		At(70);
		Axis(1, 1);
		Assert.True(Player.position.x < 73.1f);
		Assert.Equal("KeyDoor", SpriteOf("KeyDoor").name);
	}

	[Fact]
	public void Doors_TheHiddenPlaceShowsWhileThePlayerIsIn() {
		Load();
		At(82);
		Axis(1, 0.7f);
		Assert.Equal(0, Find("HiddenTile_0").GetComponent<SpriteRenderer>().color.a);
		Axis(1, 0.7f);
		Assert.Equal(1, Find("HiddenTile_1").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void Chest_FoundItsDropsCollectedAndAVillagerFreed() {
		Load();
		At(90.5f);
		Press("Action", 0.5f);
		Assert.True(Game.foundChest);
		Assert.Equal("ChestOpen", SpriteOf("Chest").name);
		Axis(1, 0.5f);
		Axis(0, 0.5f);
		// Walking on and stopping picks up at least two of the chest's drops.
		Assert.True(Game.goldCount >= 2);
		At(94.5f);
		Press("Action", 0.5f);
		Assert.Null(Find("Cage_0"));
		Assert.True(Game.villagers[0].foundVillager);
		Assert.Equal("Ana", Game.villagers[0].villagerName);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ProgressKept_EndOfLevelSavesAndTheNextRunShowsIt() {
		Load();
		At(90.5f);
		Press("Action", 0.5f);
		Axis(1, 0.5f);
		Axis(0, 0.5f);
		At(94.5f);
		Press("Action", 0.5f);
		int gold = Game.goldCount;
		// Running out from 112 ends the level and writes the chest, villager 0, the villager total
		// and World1_3's flag.
		At(112);
		Axis(1, 0.5f);
		Assert.True(SaveData.GetBool("FoundChest_World1_2"));
		Assert.True(SaveData.GetBool("Found_World1_Level_2_Villager_0"));
		Assert.False(SaveData.GetBool("Found_World1_Level_2_Villager_1"));
		Assert.Equal(1, SaveData.GetInt("TotalVillagerCount"));
		Assert.True(SaveData.GetBool("World1_3"));

		// The next run reads the same prefs file: the chest loads open with its collider off, and
		// only the freed cage is gone.
		Restart();
		Load();
		Assert.Equal(gold, SaveData.GetInt("SavedGoldCount"));
		Assert.Equal("ChestOpen", SpriteOf("Chest").name);
		Assert.False(Find("Chest").GetComponent<Collider2D>().enabled);
		Assert.Null(Find("Cage_0"));
		Assert.NotNull(Find("Cage_1"));
		Assert.Empty(EngineHost.errors);
	}
}
