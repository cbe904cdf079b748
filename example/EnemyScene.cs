// The enemies' part of a level, each as its prefab would be: a stretch beyond the cave (ground x 240-440, reached by
// the door pair EnemyDoor_A at x 106 in the first section and EnemyDoor_B at x 244) with one of each kind of enemy and
// hazard; a time level adds its manager and the thirty sacks it counts (the challenge GUI comes with the level's
// managers).
// Stretch: beetle on a ledge 250-258 (top 3, a wall on its right end), skeleton 268, knight 284, boar 300, slime 316,
// archer 332, bat 348, bird 364, bomber 380, spider 394, saw 404, crushers 410-414, mace 420, fire fall 428, cannon 436.
using UnityEngine;

public static partial class Scenes {
	const int PlayerMask = 1 << 11;
	static GameObject _foes, _area;

	static partial void LevelEnemies(string name) {
		Transform red;
		EnemiesHealthBar bar = Bar("HealthBar", out red).AddComponent<EnemiesHealthBar>();
		bar.redBar = red;
		EngineHost.RegisterResource("HealthBar", bar.gameObject);
		_area = EngineHost.Prefab("ActivationArea");
		Box(_area, 1, 1, true);
		_area.AddComponent<ActivationArea>();
		CaveDoor("EnemyDoor_A", 106, 2);
		CaveDoor("EnemyDoor_B", 244, 2);
		Ground("EnemyGround", 240, 440, 0);
		Ground("EnemyWallLeft", 240, 241, 8);
		Ground("EnemyWallRight", 439, 440, 8);
		_foes = new GameObject("Enemies");
		string[] melee = { "Idle", "PreAttack", "Attack", "Attack_2", "Attack_3" }, shooter = { "Idle", "PreAttack", "Attack" };

		// Walkers and the melee, running and bouncy attacks
		Ground("PatrolLedge", 250, 258, 3, 0.5f);
		Ground("PatrolWall", 257, 258, 4.5f, 1.5f);
		GameObject beetle = Foe("Beetle", 254, 3.5f, 1, 1, 20, 12, "Walk");
		Walker(beetle, 2, false);
		beetle.AddComponent<EnemyPlayAnimation>();
		GameObject skeleton = Foe("Skeleton", 268, 1, 1, 2, 30, 12, melee);
		skeleton.GetComponent<EnemyHealth>().dropItems = new[] { DropItems.Life, DropItems.Mana };
		Walker(skeleton, 1, false);
		EnemyMeleeAttack hit = Attack<EnemyMeleeAttack>(skeleton, 1.2f, 1.5f, 0.3f);
		hit.attackSfx = Sfx("Slash");
		GameObject knight = Foe("Knight", 284, 1, 1, 2, 40, 12, melee);
		knight.GetComponent<EnemyHealth>().hasShield = true;
		knight.GetComponent<EnemyHealth>().blockSfx = Sfx("Block");
		EnemyStanding stand = knight.AddComponent<EnemyStanding>();
		stand.platformMask = Solid;
		stand.playerMask = PlayerMask;
		stand.useGravity = true;
		stand.gravity = 20;
		stand.speed = 0.5f;
		stand.moveRightAtStartUp = false;
		Attack<EnemyMeleeAttack>(knight, 1, 1.5f, 0.5f);
		GameObject boar = Foe("Boar", 300, 0.5f, 1.5f, 1, 30, 16, "Idle", "PreAttack", "Attack", "Rest");
		Walker(boar, 1, false);
		EnemyRunningAttack run = Attack<EnemyRunningAttack>(boar, 6, 1, 0.5f);
		run.targetSpeedOnAttack = 8;
		run.waitOnPostAttack = run.flipOnPostAttack = true;
		run.postAttackDuration = 1;
		GameObject slime = Foe("Slime", 316, 0.5f, 1, 1, 20, 14, shooter);
		Walker(slime, 1, true);
		EnemyBouncyAttack bounce = Attack<EnemyBouncyAttack>(slime, 5, 1.5f, 0.4f);
		bounce.targetLock = bounce.lookPlayerOnPostAttack = true;
		bounce.timeToTarget = 0.8f;
		bounce.preAttackYForce = 0.3f;

		// Shooters: ranged, fly-ranged, auto-ranged (at the ends of its path) and the spider that drops rocks
		GameObject archer = Foe("Archer", 332, 1, 1, 2, 20, 18, shooter);
		EnemyStandStill still = archer.AddComponent<EnemyStandStill>();
		still.platformMask = Solid;
		still.snapToGround = still.lookAtPlayer = true;
		still.isFacingRight = false;
		still.directionSwitchDuration = 0.5f;
		Attack<EnemyRangedAttack>(archer, 8, 2, 0.3f).rangedAttackObject = Ranged(Shot("Arrow"), 8, 0, 0);
		Go("_RangedAttackPoint", archer, 0.7f, 0.3f);
		GameObject bat = Foe("Bat", 348, 4, 1, 1, 20, 14, shooter);
		EnemyFlyTowardsPlayer fly = bat.AddComponent<EnemyFlyTowardsPlayer>();
		fly.speed = 2;
		fly.distanceThreshold = 3;
		fly.safeDistance = 5;
		fly.protectDistance = true;
		EnemyFlyRangedAttack flyShot = Attack<EnemyFlyRangedAttack>(bat, 6, 2, 0.3f);
		flyShot.postAttackDuration = 1;
		GuidedRangedObject fireball = Shot("Fireball").AddComponent<GuidedRangedObject>();
		fireball.speed = 5;
		fireball.lifeTime = 3;
		fireball.lookAtPlayer = true;
		fireball.destroyFxName = "HitFX";
		flyShot.rangedAttackObject = fireball.gameObject;
		Go("_RangedAttackPoint", bat, 0.5f, -0.3f);
		GameObject bird = Foe("Bird", 364, 2.2f, 1, 1, 10, 10, "Fly");
		EnemyFlyRightToLeft wave = bird.AddComponent<EnemyFlyRightToLeft>();
		wave.snapToGround = wave.moveRightAtStartUp = false;
		wave.speed = 3;
		wave.waveHeight = 0.5f;
		wave.yFreq = 4;
		bird.AddComponent<EnemyPlayAnimation>();
		GameObject bomber = Foe("Bomber", 380, 5, 1, 1, 20, 14, "Fly");
		Mover(bomber, BasicMove.MoveDirection.Horizontal, 3, 6);
		EnemyBasicMoveAutoRangedAttack auto = Attack<EnemyBasicMoveAutoRangedAttack>(bomber, 0, 0.5f, 0);
		auto.attackOnEndOfForward = auto.attackOnEndOfBackward = true;
		GameObject bomb = Shot("Bomb");
		RangedAttackObject thrown = Ranged(bomb, 2, 0.5f, 20).GetComponent<RangedAttackObject>();
		thrown.bounceForceY = 1;
		Blast(bomb, 1.5f);
		auto.rangedAttackObject = bomb;
		Go("_RangedAttackPoint", bomber, 0, -0.6f);
		bomber.AddComponent<EnemyPlayAnimation>();
		GameObject spider = Foe("Spider", 394, 6, 1, 1, 20, 10, "Idle");
		Mover(spider, BasicMove.MoveDirection.Vertical, 1, 2);
		EnemyBasicMoveRangedAttack drop = Attack<EnemyBasicMoveRangedAttack>(spider, 8, 2, 0);
		drop.enemySeekDirection = EnemySeekDirection.Down;
		GameObject rock = Shot("Rock");
		RangedAttackObject falls = Ranged(rock, 0, 0, 20).GetComponent<RangedAttackObject>();
		falls.castHorizontalRays = false;
		falls.destroyOnGroundCollide = true;
		Blast(rock, 1);
		drop.rangedAttackObject = rock;
		Go("_RangedAttackPoint", spider, 0, -0.6f);
		SpiderRope rope = spider.AddComponent<SpiderRope>();
		rope.rope = EngineHost.Prefab("SpiderRope");
		Art(rope.rope);
		rope._startPoint = Go("SpiderRopeTop", null, 394, 8).transform;
		rope._endPoint = spider.transform;
		spider.AddComponent<EnemyPlayAnimation>();

		// Hazards: a saw, three crushers in step, a mace, a fire fall and a cannon
		GameObject saw = Hazard("Saw", _foes, 404, 0.5f, 1);
		Mover(saw, BasicMove.MoveDirection.Horizontal, 2, 4);
		ActivateByPlayer sawArea = saw.AddComponent<ActivateByPlayer>();
		sawArea.width = 10;
		sawArea.height = 8;
		sawArea.activationAreaObject = _area;
		GameObject crushers = Go("Crushers", null, 412, 0);
		for (int i = 0; i < 3; i++)
			Mover(Hazard("Crusher_" + i, crushers, 2 * i - 2, 3, 1), BasicMove.MoveDirection.Vertical, 2, 2);
		BasicMoveMultipleOffset offsets = Go("Offsets", crushers, 0, 0).AddComponent<BasicMoveMultipleOffset>();
		offsets.useTimeOffset = true;
		offsets.timeOffset = 0.3f;
		Area(crushers, 10);
		GameObject mace = Go("Mace", null, 420, 5);
		GameObject chain = Go("Chain", mace, 0, 0);
		BasicRotate spin = chain.AddComponent<BasicRotate>();
		spin.fullCycle = true;
		spin.speed = 0.5f;
		spin.forwardCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		spin.backwardCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		Hazard("Ball", chain, 0, -3, 1);
		Area(mace, 10);
		GameObject fire = Go("FireFall", null, 428, 4);
		Anim(fire, Clip("Start", 4, false, "MsgStartToLoop", 3), Clip("Loop", 4, true), Clip("End", 4));
		Art(fire);
		FireFall ff = fire.AddComponent<FireFall>();
		ff.activeDuration = ff.passiveDuration = 1;
		ff.sfxClip = Sfx("Fire");
		ff.sfxVolume = 1;
		Box(Go("Fire", fire, 0, -2.5f), 1, 3, true).gameObject.AddComponent<BasicHitTrigger>();
		Area(fire, 8);
		GameObject cannon = Go("Cannon", null, 436, 1);
		Anim(cannon, Clip("Default", 3));
		Art(cannon);
		FreeProjectileInstantiater gun = cannon.AddComponent<FreeProjectileInstantiater>();
		gun.projectile = Ranged(Shot("CannonBall"), 6, 0, 0);
		gun.fireRate = 2;
		Go("_RangedAttackPoint", cannon, -0.7f, 0);
		Area(cannon, 12);
		if (name.StartsWith("TimeLevel")) Sacks();
	}

	// A time level's manager and the thirty sacks it counts, six at each of five spots in the camera's view (x 2, 4, 7, 9,
	// 11), swinging from their ropes once the camera sees them.
	static void Sacks() {
		new GameObject("TimeLevelManager").AddComponent<TimeLevelManager>();
		Go("EnemyCounter", null, 0, 0).AddComponent<GUIText>().gameObject.AddComponent<BasicGUITimeLevelsEnemy>();
		float[] spots = { 2, 4, 7, 9, 11 };
		for (int i = 0; i < 30; i++) {
			GameObject pivot = Go("SackRope_" + i, null, spots[i / 6], 4);
			BasicRotate swing = pivot.AddComponent<BasicRotate>();
			swing.angle = 20;
			swing.speed = 0.8f + 0.05f * (i % 6);
			swing.centerAnimation = true;
			swing.forwardCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			swing.backwardCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
			HealthBase sack = Breakable("Sack_" + i, 0, 0, 1, 1, 10);
			sack.transform.parent = pivot.transform;
			sack.transform.localPosition = new Vector3(0, -2.5f, 0);
			sack.destroyFxName = "HitFX";
			TimeLevelEnemyHealth t = sack.gameObject.AddComponent<TimeLevelEnemyHealth>();
			t.sfxClip = Sfx("SackDestroy");
			t.punchSfx = Sfx("Punch");
			pivot.AddComponent<ActivateByCamera>();
		}
	}

	// An enemy as its prefab would be: a trigger on EnemiesAndObjects, "_Sprites", its clips (melee attack clips send
	// MsgOnEnemyAttack on frame 2), EnemyHealth with a drop and a health bar, contact damage, woken by the player within
	// an area of the given width around it.
	static GameObject Foe(string name, float x, float y, float w, float h, int health, int areaWidth, params string[] clips) {
		GameObject g = Go(name, _foes, x, y);
		g.layer = Objects;
		Box(g, w, h, true);
		Art(g);
		SpriteAnimator.Animation[] a = new SpriteAnimator.Animation[clips.Length];
		for (int i = 0; i < clips.Length; i++)
			a[i] = Clip(clips[i], 4, i == 0 || clips[i] == "Rest", clips.Length == 5 && clips[i].StartsWith("Attack") ? "MsgOnEnemyAttack" : null, 2);
		Anim(g, a);
		EnemyHealth e = Health<EnemyHealth>(g, health, new[] { DropItems.RandomGold });
		e.hitSfx = Sfx("EnemyHit");
		e.dieSoundFx = Sfx("EnemyDie");
		g.AddComponent<BasicHitTrigger>();
		ActivateByPlayer p = g.AddComponent<ActivateByPlayer>();
		p.width = areaWidth;
		p.height = 8;
		p.activationAreaObject = _area;
		return g;
	}

	static void Walker(GameObject g, float speed, bool gravity) {
		EnemyPatrolBasic m = g.AddComponent<EnemyPatrolBasic>();
		m.platformMask = Solid;
		m.speed = speed;
		m.moveRightAtStartUp = false;
		m.useGravity = gravity;
		m.gravity = 20;
	}

	static T Attack<T>(GameObject g, float range, float rate, float pre) where T : EnemyAttack {
		T a = g.AddComponent<T>();
		a.playerMask = PlayerMask;
		a.attackRange = range;
		a.attackRate = rate;
		a.waitOnPreAttack = pre > 0;
		a.preAttackDuration = pre;
		a.sendAttackMessage = a.sendPostAttackMessage = a.sendEndOfAttackMessage = true;
		return a;
	}

	// A path mover from one end of its range to the other and back, or down and up.
	static void Mover(GameObject g, BasicMove.MoveDirection dir, float speed, int range) {
		BasicMove m = g.AddComponent<BasicMove>();
		m.moveDirection = dir;
		m.speed = speed;
		m.range = range;
		m.forwardCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		m.backwardCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
	}

	static GameObject Hazard(string name, GameObject parent, float x, float y, float size) {
		GameObject g = Go(name, parent, x, y);
		g.layer = Objects;
		Box(g, size, size, true);
		Art(g);
		g.AddComponent<BasicHitTrigger>();
		return g;
	}

	// A standalone activation area that wakes its parent's parts.
	static void Area(GameObject parent, float width) {
		Box(Go("ActivationArea", parent, 0, 0), width, 8, true).gameObject.AddComponent<ActivationArea>().standalone = true;
	}

	// A projectile prefab on EnemiesAndObjects that hurts the player it touches and is then destroyed.
	static GameObject Shot(string name) {
		GameObject s = EngineHost.Prefab(name);
		s.layer = Objects;
		Box(s, 0.5f, 0.5f, true);
		Art(s);
		s.AddComponent<BasicHitTrigger>().destroyOnTrigger = true;
		return s;
	}

	// A shot that flies (forceX), or is thrown and falls (gravity); the sword bounces it back.
	static GameObject Ranged(GameObject s, float forceX, float forceY, float gravity) {
		RangedAttackObject r = s.AddComponent<RangedAttackObject>();
		r.platformMask = Solid;
		r.snapToGround = false;
		r.useGravity = gravity > 0;
		r.gravity = gravity;
		r.initialForceX = forceX;
		r.initialForceY = forceY;
		r.destroyOnWallCollide = r.bounceWithPlayerAttack = true;
		r.useLifeTime = gravity == 0;
		r.lifeTime = 3;
		r.destroyFxName = "HitFX";
		return s;
	}

	// A bomb's blast: it hurts the player within radius when the shot is destroyed.
	static void Blast(GameObject s, float radius) {
		RangedObjectBombEffect b = s.AddComponent<RangedObjectBombEffect>();
		b.effectsRadius = radius;
		b.playerMask = PlayerMask;
	}

	// The player's spell freezes the enemy it hits for two seconds, with an ice block over it.
	static void Frost(GameObject spell) {
		FreezeEnemy f = spell.AddComponent<FreezeEnemy>();
		f.freezeDuration = 2;
		f.freezeObject = EngineHost.Prefab("IceBlock");
		Art(f.freezeObject);
		f.freezeObject.AddComponent<DestroyFreezeObject>();
	}

	// A health bar prefab: a frame and the red bar that shrinks.
	static GameObject Bar(string name, out Transform red) {
		GameObject b = EngineHost.Prefab(name);
		Go("Frame", b, 0, 0).AddComponent<SpriteRenderer>();
		red = Go("RedBar", b, 0, 0).transform;
		red.gameObject.AddComponent<SpriteRenderer>();
		return b;
	}
}
