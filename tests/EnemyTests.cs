/*
 * Checks enemies and hazards in World1_2. Load runs the scene for 1.1 seconds before the test
 * starts. At moves the player, clears its CharacterController2D force and runs a tenth of a
 * second. The tests read enemy positions, lives lost, health, played clips and dropped items.
 */
using UnityEngine;
using Xunit;

// Enemies, in the enemies' stretch of World1_2 (layout in example/EnemyScene.cs).
public class EnemyTests : GameTest {
	static GameManager Game { get { return GameManager.Instance; } }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static float X(string name) { return Find(name).transform.position.x; }

	static void Load() {
		EngineHost.LoadScene("World1_2");
		Run(1.1f);
	}

	static void At(float x, float y = 1) {
		Player.position = new Vector3(x, y, 0);
		// Clears the force so motion from before the move does not carry the player on.
		Player.GetComponent<CharacterController2D>().SetForce(Vector2.zero);
		Run(0.1f);
	}

	static void Press(string button, float seconds) {
		EngineHost.PressButton(button);
		Run(seconds);
	}

	// Faces the player left (a tap on the axis) where it stands.
	static void FaceLeft() {
		EngineHost.SetAxis("Horizontal", -1);
		Run(0.04f);
		EngineHost.SetAxis("Horizontal", 0);
		// Placing the player back at its own x undoes any drift from the tap.
		At(Player.position.x);
	}

	[Fact]
	public void Enemies_AWalkerWakesNearThePlayerTurnsAtTheEdgeAndTheWallAndHurtsOnContact() {
		Load();
		At(245);
		Run(1);
		// One second after the player arrives at 245, the beetle must be at x 254.
		Assert.Equal(254, X("Beetle"), 2);
		At(251, 4);
		float min = 300, max = 0;
		// Samples the beetle's x every 0.02 seconds for 5.2 seconds. Its turns must keep it
		// between about 250 and 257.
		for (int i = 0; i < 260; i++) {
			Run(0.02f);
			min = Mathf.Min(min, X("Beetle"));
			max = Mathf.Max(max, X("Beetle"));
		}
		Assert.InRange(min, 250, 250.6f);
		Assert.InRange(max, 256.4f, 257);
		Assert.True(Game.lifeCount < 3);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AnEnemyAtTheSceneRootGetsItsActivationArea() {
		Load();
		GameObject foe = new GameObject("RootFoe");
		// Built inactive so its ActivateByPlayer fields are set before it enables. It borrows the
		// beetle's activation area and must end up parented under RootFoe_Group.
		foe.SetActive(false);
		ActivateByPlayer p = foe.AddComponent<ActivateByPlayer>();
		p.width = p.height = 4;
		p.activationAreaObject = Find("Beetle").GetComponent<ActivateByPlayer>().activationAreaObject;
		foe.SetActive(true);
		Assert.Same(Find("RootFoe_Group").transform, foe.transform.parent);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AStandingEnemyWaitingToTurnGathersNoFallSpeed() {
		Load();
		At(287.5f);
		Run(0.5f);
		// The knight near x 287.5 must keep a vertical velocity of 0 over half a second.
		Assert.Equal(0, Find("Knight").GetComponent<EnemyStanding>().velocity.y, 2);
	}

	[Theory]
	[InlineData("Skeleton", 265)]
	[InlineData("Boar", 294)]
	[InlineData("Slime", 312)]
	[InlineData("Archer", 327)]
	[InlineData("Bat", 344)]
	[InlineData("Bomber", 385)]
	[InlineData("Spider", 394)]
	public void EachAttackCycleReachesThePlayer(string enemy, float x) {
		Load();
		At(x);
		// Three seconds beside each enemy must cost a life and leave the enemy alive.
		Run(3);
		Assert.True(Game.lifeCount < 3);
		Assert.NotNull(Find(enemy));
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData("Saw", 404)]
	[InlineData("Crushers", 412)]
	[InlineData("Mace", 420)]
	[InlineData("FireFall", 428)]
	[InlineData("Cannon", 432)]
	public void HazardsHurtInTheirCycle(string hazard, float x) {
		Load();
		At(x);
		Run(3);
		Assert.True(Game.lifeCount < 3);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheSwordBouncesAnArrowBack() {
		Load();
		At(327);
		while (Find("Arrow(Clone)") == null || X("Arrow(Clone)") > 329.8f) Run(0.02f);
		// The swing must send the arrow back past 332 without costing a life.
		Press("Action", 0.3f);
		Assert.True(X("Arrow(Clone)") > 329.5f);
		Run(0.5f);
		Assert.True(X("Arrow(Clone)") > 332);
		Assert.Equal(3, Game.lifeCount);
	}

	[Fact]
	public void AShieldBlocksASwordHitFromTheFrontButNotFromBehind() {
		Load();
		At(281.5f);
		Press("Action", 0.3f);
		// From x 281.5 the hit meets the shield, so health stays 40 and Block:1 plays. From x
		// 285.5, facing left, the hit lands and takes 10.
		EnemyHealth knight = Find("Knight").GetComponent<EnemyHealth>();
		Assert.Equal(40, knight.health);
		Assert.Contains("Block:1", EngineHost.playedClips);
		At(285.5f);
		FaceLeft();
		Press("Action", 0.3f);
		Assert.Equal(30, knight.health);
	}

	[Fact]
	public void TheSpellFreezesAnEnemyAndItsAttacksThenItMovesAgain() {
		// FullManaOnStartup lets the spell be cast at once. The skeleton must stay still and
		// harmless for 1.9 seconds, then move and hurt again once the ice block is gone.
		SaveData.SetBool("FullManaOnStartup", true);
		Load();
		At(265);
		Press("SpellAttack", 0.4f);
		float x = X("Skeleton");
		Assert.NotNull(Find("IceBlock(Clone)"));
		Run(1.5f);
		Assert.Equal(x, X("Skeleton"));
		Assert.Equal(3, Game.lifeCount);
		Run(2);
		Assert.True(X("Skeleton") < x);
		Assert.Equal(2, Game.lifeCount);
		Assert.Null(Find("IceBlock(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AKilledEnemyDropsItsItemsAndItsHealthBarFollowsTheHits() {
		Load();
		At(265.5f);
		Transform bar = Find("Skeleton").transform.Find("HealthBar(Clone)/RedBar");
		Press("Action", 0.4f);
		// Each sword hit removes a third of the bar, so the third hit kills the skeleton.
		Assert.Equal(2 / 3f, bar.localScale.x, 3);
		Assert.True(bar.GetComponent<SpriteRenderer>().enabled);
		Press("Action", 0.4f);
		Assert.Equal(1 / 3f, bar.localScale.x, 3);
		// A separate bar with health 25: one DecreaseHealtBar leaves 0.6, that is 15 of 25, so one
		// hit takes 10 health.
		EnemiesHealthBar bar25 = ((GameObject)Object.Instantiate(Resources.Load("HealthBar"))).GetComponent<EnemiesHealthBar>();
		bar25.health = 25;
		Run(0.1f);
		bar25.DecreaseHealtBar();
		Assert.Equal(0.6f, bar25.redBar.localScale.x, 3);
		Press("Action", 0.4f);
		Assert.Null(Find("Skeleton"));
		int lives = Game.lifeCount;
		Run(1);
		// Walking right for 0.6 seconds picks up the drops: mana fills to 3 and one life is added.
		EngineHost.SetAxis("Horizontal", 1);
		Run(0.6f);
		Assert.Equal(3, Game.manaCount);
		Assert.Equal(lives + 1, Game.lifeCount);
		Assert.Empty(EngineHost.errors);
	}
}
