// The boss levels: an arena (x 0-30 between walls; ground top at y 0 for boss 1, at y -20, the line bosses 2 and 3 keep
// to, for the others), the level's managers, the player, BossManager with its panels, the boss bar, CardManager with the
// life the alliance sends, and each boss with the points, prefabs and clips its script reads. Boss 3's arena has a key
// door at x 31 and Dede's cage at x 36 behind it.
using UnityEngine;

public static partial class Scenes {
	static partial void BossLevel(string name) {
		int n = name[name.Length - 1] - '0';
		float y = n == 1 ? 0 : -20;
		EngineHost.SetLayer(8, "Platforms");
		EngineHost.SetLayer(9, "OneWayPlatforms");
		EngineHost.SetLayer(Objects, "EnemiesAndObjects");
		EngineHost.SetLayer(11, "Player");
		_flash = new Material(Shader.Find("Sprites/Flash"));
		new GameObject("Managers").tag = "Managers";
		GameObject cam = Go("Main Camera", null, 15, y + 5);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(15, y + 5, -10);
		cam.AddComponent<Camera>().orthographicSize = 8;
		cam.AddComponent<CameraFollow>();
		GameObject bounds = new GameObject("CameraBounds");
		bounds.tag = "CameraBoundsRoot";
		foreach (string s in new[] { "_BoundsFirstState", "_BoundsSecondState" }) {
			GameObject st = Go(s, bounds, 0, 0);
			Go("_MinBoundsPoint", st, 0, y - 3);
			Go("_MaxBoundsPoint", st, 30, y + 13);
		}
		LevelManagers();
		Go("SpawnPoint", null, 6, y + 1).tag = "SpawnPointRelease";
		new GameObject("PlayerSpawner").AddComponent<PlayerSpawner>().player = PlayerPrefab();
		Ground("ArenaGround", -2, 42, y, 2);
		Ground("ArenaWallLeft", -2, 0, y + 12, 12);
		Ground("ArenaWallRight", n == 3 ? 40 : 30, n == 3 ? 42 : 32, y + 12, 12);
		CardManager cards = Go("CardManager", null, 15, y + 6).AddComponent<CardManager>();
		cards.life = Life(true);
		cards.aidFromAllienceVoiceOver = Sfx("VO_AidFromAlliance");
		BossManager manager = new GameObject("BossManager").AddComponent<BossManager>();
		manager.bossDefatedPanel = MenuPanel("BossDefeatedPanel", null);
		MenuText("BossDefeatedText", "Boss defeated!", manager.bossDefatedPanel);
		manager.bossTextPanel = MenuPanel("BossTextPanel", null);
		MenuText("BossText", "Boss " + n, manager.bossTextPanel);
		Transform red;
		BossHealthBar bar = Bar("BossHealthBar", out red).AddComponent<BossHealthBar>();
		bar.redBar = red;
		EngineHost.RegisterResource("BossHealthBar", bar.gameObject);
		GameObject boss = Go("Boss_" + n, null, n == 1 ? 15 : 22, n == 1 ? 8 : -18);
		boss.layer = Objects;
		Box(boss, 2, n == 1 ? 2 : 4, true);
		Art(boss);
		BossHealth health = Health<BossHealth>(boss, 30, new DropItems[0]);
		health.destroyOnZeroHealth = false;
		health.hitSfx = Sfx("BossHit");
		health.dieSoundFx = Sfx("BossDie");
		boss.AddComponent<BasicHitTrigger>();
		if (n == 1) Boss1(boss);
		else if (n == 2) Boss2(boss);
		else Boss3(boss, bounds);
	}

	// Flies in to its idle point, fires at the player while following it, then sweeps between the side points dropping
	// rocks from the row of points above.
	static void Boss1(GameObject boss) {
		Anim(boss, Clip("Phase1", 4, true), Clip("Phase2", 4, true), Clip("Rest", 4, true));
		Boss_1 b = boss.AddComponent<Boss_1>();
		boss.AddComponent<Boss_1_AnimationController>();
		b.attackPoint = Go("_AttackPoint", boss, 0, -1.2f).transform;
		b.idlePoint = Go("IdlePoint", null, 15, 5.5f).transform;
		b.leftPoint = Go("LeftPoint", null, 3, 5).transform;
		b.rightPoint = Go("RightPoint", null, 27, 5).transform;
		b.phase2_attackPoint_G1 = new Transform[14];
		for (int i = 0; i < 14; i++) b.phase2_attackPoint_G1[i] = Go("AttackPoint_G1_" + i, null, 1 + 2 * i, 9).transform;
		GuidedRangedObject shot = Shot("Boss1Shot").AddComponent<GuidedRangedObject>();
		shot.speed = 6;
		shot.lifeTime = 3;
		shot.lookAtPlayer = true;
		shot.destroyFxName = "HitFX";
		b.phase1Projectile = shot.gameObject;
		GameObject rock = Ranged(Shot("Boss1Rock"), 0, 0, 20);
		rock.GetComponent<RangedAttackObject>().castHorizontalRays = false;
		rock.GetComponent<RangedAttackObject>().destroyOnGroundCollide = true;
		b.phase2Projectile = rock;
		b.phase1PreAttackObject = Go("PreAttack", boss, 0, -1.2f);
		b.phase1PreAttackObject.AddComponent<SpriteRenderer>();
		Anim(b.phase1PreAttackObject, Clip("Idle", 4));
	}

	// Jumps at the player with a shock on each side as it lands, then leaps to the nearer jumping point and fires bursts.
	static void Boss2(GameObject boss) {
		Anim(boss, Clip("Idle", 4, true), Clip("AttackPhase1", 4, true), Clip("PreAttackPhase2", 4, true), Clip("AttackPhase2", 3));
		Boss_2 b = boss.AddComponent<Boss_2>();
		b.jumpingPoints = new[] { Go("JumpingPoint_0", null, 4, -19).transform, Go("JumpingPoint_1", null, 26, -19).transform };
		b.rangedAttackRightPoint = Go("_RightPoint", boss, 1.75f, -1.5f).transform;
		b.rangedAttackLeftPoint = Go("_LeftPoint", boss, -1.75f, -1.5f).transform;
		b.rangedAttackPhase2Point = Go("_Phase2Point", boss, 0, 0).transform;
		b.phase1Projectile_LeftToRight = Shock("Boss2Shock_LtoR");
		b.phase1Projectile_RightToLeft = Shock("Boss2Shock_RtoL");
		b.phase2Projectile_LeftToRight = Ranged(Shot("Boss2Shot_LtoR"), 7, 0, 0);
		b.phase2Projectile_RightToLeft = Ranged(Shot("Boss2Shot_RtoL"), 7, 0, 0);
		b.phase2Projectile_RightToLeft.GetComponent<RangedAttackObject>().moveRightAtStartUp = false;
	}

	// A landing's short-lived blast beside the boss.
	static GameObject Shock(string name) {
		GameObject s = EngineHost.Prefab(name);
		s.layer = Objects;
		Box(s, 1.5f, 1, true);
		Art(s);
		s.AddComponent<BasicHitTrigger>();
		s.AddComponent<Boss_2_Phase_1_Projectile>();
		return s;
	}

	// Walks and shoots on the ground, hovers at the top centre for one of three attacks, charges down to a wall's side;
	// its death drops the key to Dede's cage and moves the camera bounds over it.
	static void Boss3(GameObject boss, GameObject bounds) {
		Anim(boss, Clip("GroundPhase", 4, true), Clip("HoverTranstitionForward", 4), Clip("Hover", 4, true), Clip("HoverTranstitionBackward", 4));
		Boss_3 b = boss.AddComponent<Boss_3>();
		Boss_3.Phase g = Boss_3.Phase.PhaseGound, c = Boss_3.Phase.PhaseChargeAttack;
		b.phaseOrder = new[] { g, Boss_3.Phase.Phase2, c, g, Boss_3.Phase.Phase3, c, g, Boss_3.Phase.Phase4, c };
		b.walkLimitPoints = new[] { Go("WalkLimit_0", null, 4, -20).transform, Go("WalkLimit_1", null, 26, -20).transform };
		b.rotatingSphereRoot = Go("_Spheres", boss, 0, 0).transform;
		b.spheresSubRoot = new Transform[4];
		for (int i = 0; i < 4; i++) {
			Transform t = b.spheresSubRoot[i] = Go("Sphere_" + i, b.rotatingSphereRoot.gameObject, 0, 0).transform;
			t.localRotation = Quaternion.Euler(0, 0, 90 * i);
			t.localPosition = t.localRotation * new Vector3(0, 1.5f, 0);
		}
		b.phase_1_AttackPoint = Go("_GroundAttackPoint", boss, 0, -1).transform;
		GameObject shot = Ranged(Shot("Boss3GroundShot"), 6, 0, 0);
		shot.GetComponent<RangedAttackObject>().moveRightAtStartUp = false;
		b.phase1_Projectile = shot;
		b.topCenterPoint = Go("TopCenterPoint", null, 15, -13).transform;
		Boss_1_Phase_1_Projectile orb = Shot("Boss3Orb").AddComponent<Boss_1_Phase_1_Projectile>();
		orb.speed = 5;
		orb.lifeTime = 2.5f;
		b.phase_2_Prjectile = orb.gameObject;
		b.chargePoint = Go("ChargePoint", null, 15, -20).transform;
		b.phaseChargeAttackPoint = Go("_ChargeAttackPoint", boss, 0, -1.5f).transform;
		b.chargeObject_LtoR = Ranged(Shot("Boss3Spark_LtoR"), 8, 0, 0);
		b.chargeObject_RToL = Ranged(Shot("Boss3Spark_RtoL"), 8, 0, 0);
		b.chargeObject_RToL.GetComponent<RangedAttackObject>().moveRightAtStartUp = false;
		b.phase_3_Points = new Transform[5];
		for (int i = 0; i < 5; i++) b.phase_3_Points[i] = Flash("Phase3Point_" + i, 7 + 4 * i, -13);
		b.phase_4_Points = new[] { Flash("Phase4Point_0", 28, -19), Flash("Phase4Point_1", 2, -19) };
		b.phase4_projectile_LtoR = Ranged(Shot("Boss3Wave_LtoR"), 7, 0, 0);
		b.phase4_projectile_RtoL = Ranged(Shot("Boss3Wave_RtoL"), 7, 0, 0);
		b.phase4_projectile_RtoL.GetComponent<RangedAttackObject>().moveRightAtStartUp = false;
		b.key = Pickup("Key", true, 0);
		b.key.AddComponent<CollectKey>().collectSfx = Sfx("CollectKey");
		b.trailFX = EngineHost.Prefab("Boss3Trail");
		b.trailFX.AddComponent<Boss3_ChargeAttackTrail>();
		Go("Particles", b.trailFX, 0, 0).AddComponent<ParticleSystem>();
		GameObject fade = Go("FadeOutFX", boss, 0, 0);
		Anim(fade, Clip("FadeOut", 4, false, "MsgDisableFx", 3));
		Art(fade);
		fade.AddComponent<PlayBoss3FadeOutAnimation>();
		new GameObject("CameraBoundsEdit").AddComponent<CameraBoundsEdit>().maxBoundsPoint = bounds.transform.Find("_BoundsFirstState/_MaxBoundsPoint");
		GameObject door = Ground("CageDoor", 31, 32, -14, 6);
		Art(door);
		Door d = Box(Go("DoorTrigger", door, 0, 0), 3, 6, true).gameObject.AddComponent<Door>();
		d.sfxClip = Sfx("DoorUnlock");
		d.sfxDoorOpen = Sfx("DoorOpen");
		d.doorOpened = EngineHost.CreateSprite("DoorOpened");
		HealthBase cage = Breakable("CageDede", 36, -19, 1.5f, 2, 10);
		cage.gameObject.AddComponent<CageDede>();
		Art(Go("Dede", null, 36, -19));
	}

	// A warning mark that flashes before its shots.
	static Transform Flash(string name, float x, float y) {
		GameObject p = Go(name, null, x, y);
		p.AddComponent<SpriteRenderer>().sprite = EngineHost.CreateSprite("Warning");
		p.AddComponent<Boss_3_Phase_3_PreFlash>();
		return p.transform;
	}
}
