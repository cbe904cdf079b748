/*
 * Plays the three boss levels and the TheEnd scene. Load places the player near a boss, and Fight
 * presses Jump and Action whenever the boss is within reach. The tests then check the boss's
 * death, the saved world key, the phase order read by reflection and the shockwave count. Scene
 * loads are recorded in order through the onSceneLoading hook set in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The three boss levels (example/BossScene.cs) and TheEnd.
public class BossTests : GameTest {
	/// <summary>
	/// Holds every scene name EngineHost starts loading for this test instance, in order.
	/// </summary>
	readonly List<string> loads = new List<string>();
	static GameObject Find(string name) { return GameObject.Find(name); }

	public BossTests() {
		EngineHost.onSceneLoading = loads.Add;
	}

	/// <summary>
	/// Loads boss level n, runs 0.1 seconds, and puts the player at x at that level's floor height:
	/// y 1 for the first boss, -19 for the others.
	/// </summary>
	static GameObject Load(int n, float x) {
		EngineHost.LoadScene("BossLevel_" + n);
		Run(0.1f);
		Player.position = new Vector3(x, n == 1 ? 1 : -19, 0);
		return Find("Boss_" + n);
	}

	// Sword hits as a player would: jumping at the flying boss when it is overhead, else when the boss is just ahead.
	static void Fight(GameObject boss, float seconds) {
		// Steps in 0.05-second ticks until the time runs out or the boss is destroyed. Unity's
		// bool conversion turns false for a destroyed GameObject.
		for (float t = 0; t < seconds && boss; t += 0.05f) {
			Run(0.05f);
			if (!boss) break;
			Vector3 d = boss.transform.position - Player.position;
			// For Boss_1, reach means horizontal distance under 1.2, and the player jumps first.
			// The other bosses are struck when 0 to 2.6 units ahead to the right and less than 1.5
			// above.
			if (boss.name == "Boss_1" && Mathf.Abs(d.x) < 1.2f) {
				EngineHost.PressButton("Jump");
				Run(0.25f);
			}
			if (boss.name == "Boss_1" ? Mathf.Abs(d.x) < 1.2f : d.x > 0 && d.x < 2.6f && d.y < 1.5f) {
				EngineHost.PressButton("Action");
				Run(0.35f);
			}
		}
	}

	[Fact]
	public void Bosses_TheFirstFallsToTheSwordThenWorld2IsSavedAndTheMainMenuLoads() {
		GameObject boss = Load(1, 15);
		Fight(boss, 10);
		Assert.False(boss);
		// The health bar's red part must reach an x scale of 0, compared to three decimals.
		Assert.Equal(0, Find("BossHealthBar(Clone)/RedBar").transform.localScale.x, 3);
		Run(1.1f);
		Assert.True(EngineHost.IsBroughtIn(Find("BossDefeatedPanel(Clone)")));
		// World2_1 is still unset 1.1 seconds after the kill and set 4.6 seconds later, by which
		// time MainMenu has loaded.
		Assert.False(SaveData.GetBool("World2_1"));
		Run(4.6f);
		Assert.True(SaveData.GetBool("World2_1"));
		Assert.Equal(new[] { "BossLevel_1", "MainMenu" }, loads);
		Assert.Contains("purchaseUnlockLevel(MainMenu)", EngineHost.androidCalls);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheSecondBossUnlocksWorld3() {
		Fight(Load(2, 6), 15);
		Run(6);
		Assert.True(SaveData.GetBool("World3_1"));
		Assert.Contains("MainMenu", loads);
	}

	[Fact]
	public void TheLastBossDropsTheKeyToDedesCageAndFreeingDedeLeadsToTheEndThenTheMainMenu() {
		Fight(Load(3, 18), 15);
		Run(1);
		Player.position = new Vector3(2, -19, 0);
		EngineHost.SetAxis("Horizontal", 1);
		// Runs long enough to reach x 34.5 at six units a second, plus 0.3 seconds. From x 2 that
		// is 32.5 / 6 + 0.3, about 5.72 seconds.
		Run((34.5f - Player.position.x) / 6 + 0.3f);
		EngineHost.SetAxis("Horizontal", 0);
		Run(0.3f);
		Assert.False(Find("CageDoor").GetComponent<Collider2D>().enabled);
		// x + 8 * aspect is the view's right edge when its half-height is 8, so the camera must
		// stop with that edge at x 37.
		Assert.Equal(37, Camera.main.transform.position.x + 8 * Camera.main.aspect, 1);
		EngineHost.PressButton("Action");
		Run(0.4f);
		Assert.Null(Find("CageDede"));
		Run(1.6f);
		Assert.Equal(new[] { "BossLevel_3", "TheEnd" }, loads);
		Assert.Contains("purchaseUnlockLevel(TheEnd)", EngineHost.androidCalls);
		Run(25);
		Assert.Equal("MainMenu", loads[loads.Count - 1]);
		Assert.Empty(EngineHost.errors);
	}

	// The player out of harm's way, as after a boss's death; with the alliance card a life comes after a full cycle.
	[Theory]
	[InlineData(1, "Start Phase1 Phase2 Idle Phase1")]
	[InlineData(2, "Start Phase1 Phase2 Phase1")]
	[InlineData(3, "Start PhaseGound Phase2 PhaseChargeAttack PhaseGound Phase3 PhaseChargeAttack PhaseGound Phase4 PhaseChargeAttack")]
	public void EachBossGoesThroughItsPhases(int n, string phases) {
		// With playerCanGetHit off, the loop can last up to 70 simulated seconds without the
		// player dying.
		SaveData.SetBool("AidFromAlliance", true);
		GameObject boss = Load(n, 6);
		GameManager.Instance.playerCanGetHit = false;
		// Picks Boss_1, Boss_2 or Boss_3 by n and reads its public phase field by reflection, so
		// one test body serves all three types.
		Component script = boss.GetComponent(new[] { typeof(Boss_1), typeof(Boss_2), typeof(Boss_3) }[n - 1]);
		List<string> seen = new List<string>();
		for (float t = 0; t < 70 && string.Join(" ", seen) != phases; t += 0.05f) {
			string p = script.GetType().GetField("phase").GetValue(script).ToString();
			// A phase is added only when it differs from the last one seen, so the joined text
			// lists phase changes. The loop stops as soon as that text equals the expected string.
			if (seen.Count == 0 || seen[seen.Count - 1] != p) seen.Add(p);
			Run(0.05f);
		}
		Assert.Equal(phases, string.Join(" ", seen));
		Assert.NotNull(Find("Life(Clone)"));
		Assert.Equal(3, GameManager.Instance.lifeCount);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheSecondBossLandsEachOfItsFivePhase1JumpsWithAShockBeforePhase2() {
		Boss_2 boss = Load(2, 6).GetComponent<Boss_2>();
		GameManager.Instance.playerCanGetHit = false;
		HashSet<GameObject> shocks = new HashSet<GameObject>();
		for (float t = 0; t < 40 && boss.phase != Boss_2.Phase.Phase2; t += 0.05f) {
			// The HashSet counts each projectile object once, however many ticks it lives.
			foreach (Boss_2_Phase_1_Projectile s in UnityEngine.Object.FindObjectsOfType(typeof(Boss_2_Phase_1_Projectile))) shocks.Add(s.gameObject);
			Run(0.05f);
		}
		Assert.Equal(Boss_2.Phase.Phase2, boss.phase);
		// There must be 2 * 6 distinct shock objects before Phase2 starts.
		Assert.Equal(2 * 6, shocks.Count);
	}

	[Fact]
	public void TheEndBringsItsPanelsInTurnThenTheMainMenu() {
		EngineHost.LoadScene("TheEnd");
		Run(6);
		// At 6 seconds Panel_3 must be in and Panel_2 out. At 18.5 seconds Panel_8 must be in,
		// Panel_5 out, and the dust must have stopped emitting.
		Assert.True(EngineHost.IsBroughtIn(Find("Panel_3")));
		Assert.False(EngineHost.IsBroughtIn(Find("Panel_2")));
		Run(12.5f);
		Assert.False(EngineHost.IsBroughtIn(Find("Panel_5")));
		Assert.True(EngineHost.IsBroughtIn(Find("Panel_8")));
		Assert.False(Find("FinalSceneDust").GetComponent<ParticleSystem>().enableEmission);
		Run(6);
		Assert.Equal(new[] { "TheEnd", "MainMenu" }, loads);
		Assert.Empty(EngineHost.errors);
	}
}
