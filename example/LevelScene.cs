// The level scenes (WorldN_k and TimeLevel_N), one builder from the scene's name: the player prefab, the world,
// pickups, doors, chest, cages, with blank art; the managers, GUI and tutorials come from LevelManagersScene.cs.
// Layout (ground top at y 0): spikes x 0, life 2.5, spawn 5, coins 7-8, mana 9.5, key 11, ledge 12-15 (top 2),
// wall 21-24 (top 4, double jump), one-way platform 28-32 (top 2), jump pad 36-38, mud 42-50, ice 50-60, box 62,
// lever 66 and the gate it lifts 69, key door 74, cave door 80 (pair at 195), hidden place 84-88, chest 92, cages 96
// and 99, a flippable platform 101-103 (top 2.25), end of level 115; the cave (x 190-230) holds the third cage, a mana
// shrine, a moving platform, a trap ground and a low-gravity zone. The camera follows the player inside the first
// section's bounds (x -1 to 121) or the second's, the cave and the enemies' stretch (x 185 to 440).
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds one level scene from its name: it registers the four layers and the villager
	/// resources, sets up the camera, managers, tutorials and spawner, lays out the world left to
	/// right, and calls LevelEnemies last. Every object comes from the small helpers at the end: Go
	/// places it, Box, Art, Anim and Clip add its collider, sprite child and clips, and Ground
	/// turns a span and a top into a centred block. Solid and OneWay are bit masks for layers 8 and
	/// 9, while Objects is a plain layer index. The shared _flash material must exist before any
	/// Health call, because Health copies it into each health component.
	/// </summary>
	const int Solid = 1 << 8, OneWay = 1 << 9, Objects = 10;
	static Material _flash;

	static partial void Level(string name) {
		EngineHost.SetLayer(8, "Platforms");
		EngineHost.SetLayer(9, "OneWayPlatforms");
		EngineHost.SetLayer(Objects, "EnemiesAndObjects");
		EngineHost.SetLayer(11, "Player");
		// A name such as "World1_2" splits into "World1" and "2", giving the resource path
		// "Villagers/World1/Level_2_Villager_0". A name with no underscore leaves part[1] out of
		// range and throws.
		string[] part = name.Split('_');
		_flash = new Material(Shader.Find("Sprites/Flash"));
		for (int n = 0; n < 3; n++) EngineHost.RegisterResource("Villagers/" + part[0] + "/Level_" + part[1] + "_Villager_" + n, Villager(new[] { "Ana", "Bo", "Cid" }[n]));

		new GameObject("Managers").tag = "Managers";
		// Go leaves the camera at z 0, so the next line moves it to z -10, in front of the
		// sprites. StartUpCameraMove then carries it from x 30 to x 8 over one second.
		GameObject cam = Go("Main Camera", null, 30, 3);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(30, 3, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<StartUpCameraMove>().targetPosition = new Vector3(8, 3, -10);
		cam.GetComponent<StartUpCameraMove>().duration = 1;
		cam.AddComponent<CameraFollow>();
		LevelManagers();
		LevelTutorials();
		Go("SpawnPoint", null, 5, 1).tag = "SpawnPointRelease";
		new GameObject("PlayerSpawner").AddComponent<PlayerSpawner>().player = PlayerPrefab();

		// Move
		Ground("Ground", -2, 36, 0);
		Ground("WallLeft", -2, -1, 8);
		Ground("Ledge", 12, 15, 2);
		Ground("HighWall", 21, 24, 4);
		// Ground puts every block on layer 8, so the one-way platform has to be moved to layer 9
		// afterwards to match cc.oneWayPlatformMask.
		Ground("OneWayPlatform", 28, 32, 2, 0.2f).layer = 9;
		GameObject pad = Ground("JumpPad", 36, 38, 0);
		Anim(pad, Clip("Default", 4));
		pad.AddComponent<JumpPlatform>().jumpingPadSfx = Sfx("JumpPad");
		Ground("Ground2", 38, 42, 0);
		Ground("Mud", 42, 50, 0).AddComponent<CustomPlatform>().groundType = CustomPlatform.GroundTypes.Mud;
		Ground("Ice", 50, 60, 0).AddComponent<CustomPlatform>().groundType = CustomPlatform.GroundTypes.Ice;
		Ground("Ground3", 60, 120, 0);
		Ground("WallRight", 120, 121, 8);

		// Damage and collect
		Box(Go("Spikes", null, 0, 0.25f), 1.5f, 0.5f, true).gameObject.AddComponent<BasicHitTrigger>();
		Life(false, 2.5f);
		Gold(1, false, 7);
		Gold(5, false, 8);
		Mana(false, 9.5f);
		// The key is placed only in levels whose name does not start with "TimeLevel_".
		if (!name.StartsWith("TimeLevel_")) Pickup("Key", false, 11).AddComponent<CollectKey>().collectSfx = Sfx("CollectKey");
		Box(Go("SwordAttackActivator", null, 13, 3), 1, 2, true).gameObject.AddComponent<SwordAttackActivator>();
		Box(Go("SpellAttackActivator", null, 60, 1), 1, 2, true).gameObject.AddComponent<SpellAttackActivator>();

		// Attack: a box that breaks in two hits, a lever and the gate it lifts
		HealthBase box = Breakable("Box", 62, 0.5f, 1, 1, 20, DropItems.RandomGold);
		box.gameObject.AddComponent<BoxesAndVasesDestroy>();
		box.gameObject.AddComponent<BreakableObjectState>().states = new[] { EngineHost.CreateSprite("BoxCracked") };
		GameObject lever = Go("Lever_1", null, 66, 1);
		lever.layer = Objects;
		Box(lever, 1, 2, true);
		Anim(lever, Clip("LeverActive", 3));
		lever.AddComponent<Lever>();
		Art(lever);
		// A top of 6 and a height of 4 centre the gate at y 4, so it spans y 2 to 6. The gate
		// finds its lever only through the string "Lever_1", which must match the name given to
		// the lever object above.
		GameObject gate = Ground("Gate_1", 68.5f, 69.5f, 6, 4);
		Art(gate);
		gate.AddComponent<ActivateByLever>().leverName = "Lever_1";
		BasicMove move = gate.AddComponent<BasicMove>();
		move.moveDirection = BasicMove.MoveDirection.Vertical;
		move.speed = move.range = 4;
		move.oneShot = move.reverseMovement = move.startAtZero = true;
		move.forwardCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		move.backwardCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

		// Doors and places
		GameObject door = Ground("KeyDoor", 73.5f, 74.5f, 4, 4);
		Art(door);
		// The trigger is 3 wide around a door 1 wide, so the player enters it before the solid
		// door blocks them.
		Door d = Box(Go("DoorTrigger", door, 0, 0), 3, 4, true).gameObject.AddComponent<Door>();
		d.sfxClip = Sfx("DoorUnlock");
		d.sfxDoorOpen = Sfx("DoorOpen");
		d.doorOpened = EngineHost.CreateSprite("DoorOpened");
		CaveDoor("CaveDoor_A", 80);
		CaveDoor("CaveDoor_B", 195);
		GameObject bounds = new GameObject("CameraBounds");
		bounds.tag = "CameraBoundsRoot";
		foreach (string s in new[] { "_BoundsFirstState", "_BoundsSecondState" }) {
			GameObject st = Go(s, bounds, 0, 0);
			// The first state spans x -1 to 121 and the second x 185 to 440. Both run from y -2 to
			// 15.
			Go("_MinBoundsPoint", st, s == "_BoundsFirstState" ? -1 : 185, -2);
			Go("_MaxBoundsPoint", st, s == "_BoundsFirstState" ? 121 : 440, 15);
		}
		Box(Go("HiddenPlace", null, 86, 2), 4, 4, true).gameObject.AddComponent<HiddenPlaceTrigger>();
		for (int i = 0; i < 2; i++) {
			// The two tiles sit at x 85 and 87 and are 2 wide each, so together they cover x 84 to
			// 88, the same span as the HiddenPlace trigger. Their colliders are not triggers.
			GameObject tile = Go("HiddenTile_" + i, null, 85 + 2 * i, 2);
			tile.tag = "HiddenPlaceTile";
			tile.AddComponent<SpriteRenderer>().sprite = EngineHost.CreateSprite("HiddenTile");
			Box(tile, 2, 4);
		}
		GameObject hint = Go("HintFX", null, 86, 3);
		Art(hint);
		hint.AddComponent<HintFX>();

		// Chest and villagers
		HealthBase chest = Breakable("Chest", 92, 0.75f, 1.5f, 1.5f, 10, DropItems.ChestSpesific, DropItems.ChestSpesific);
		Chest c = chest.gameObject.AddComponent<Chest>();
		c.chestOpenSfx = Sfx("ChestOpen");
		c.chestOpenState = EngineHost.CreateSprite("ChestOpen");
		Breakable("Cage_0", 96, 1, 1.5f, 2, 10).gameObject.AddComponent<CageState>();
		Breakable("Cage_1", 99, 1, 1.5f, 2, 10).gameObject.AddComponent<CageState>();
		Box(Go("EndOfLevel", null, 115, 2), 2, 4, true).gameObject.AddComponent<EndOfLevelTrigger>();
		GameObject flip = Go("FlippablePlatform", null, 102, 2);
		SpriteRenderer flipSprites = Art(flip);
		// Only _Edge is on layer 8, and it is a flat edge from -1 to 1 in local x. BasicRotate is
		// pointed at the _Sprites child that Art returned, so the sprites turn 180 degrees while
		// the edge collider does not.
		GameObject edge = Go("_Edge", flip, 0, 0);
		edge.layer = 8;
		edge.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-1, 0), new Vector2(1, 0) };
		flip.AddComponent<FlippablePlatform>();
		BasicRotate turn = flip.AddComponent<BasicRotate>();
		turn.transformToRotate = flipSprites.transform;
		turn.speed = 1;
		turn.angle = 180;
		turn.waitOnForwardCurveEnd = turn.waitOnBackwardCurveEnd = 2;
		turn.forwardCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		turn.backwardCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		flip.AddComponent<ActivateByCamera>();

		// The cave
		Ground("CaveGround", 185, 235, 0);
		Ground("CaveWallLeft", 185, 186, 8);
		Ground("CaveWallRight", 234, 235, 8);
		// Unlike the other two cages, this one sets lookRight to false.
		Breakable("Cage_2", 205, 1, 1.5f, 2, 10).gameObject.AddComponent<CageState>().lookRight = false;
		GameObject shrine = Go("ManaShrine", null, 210, 0.5f);
		Art(shrine);
		shrine.AddComponent<ManaShrine>().mana = Mana(true);
		Box(Go("ActivationArea", shrine, 0, 1), 8, 4, true).gameObject.AddComponent<ActivationArea>().standalone = true;
		Ground("MovingPlatform", 213.5f, 216.5f, 4, 0.5f).AddComponent<MovingPlatform>();
		GameObject trap = Ground("TrapGround", 220, 223, 2, 0.5f);
		Art(trap);
		TrapGround tg = trap.AddComponent<TrapGround>();
		tg.waitTimeForCollapse = 0.5f;
		tg.canReEnable = true;
		tg.waitTimeForReEnable = 2;
		ControllerVolume2D zone = Box(Go("LowGravityZone", null, 228, 3), 6, 6, true).gameObject.AddComponent<ControllerVolume2D>();
		// The zone's gravity replaces the player's own parameters while the player stays inside
		// its 6 by 6 box centred at (228, 3).
		zone.Paramters = new ControllerParameters2D { Gravity = -8 };
		// This runs last because the enemies' part needs _flash, set above, and adds its own door
		// pair, which uses doorId 2.
		LevelEnemies(name);
	}

	static partial void LevelEnemies(string name);

	/// <summary>
	/// The player is a non-trigger 1 by 2 box on layer 11. It collides with both solid and one-way
	/// layers, and the one-way mask marks which of those can be passed from below. The MeleeAttack
	/// clip sends NormalAttack on its frame 1.
	/// </summary>
	static GameObject PlayerPrefab() {
		GameObject p = EngineHost.Prefab("Player");
		p.tag = "Player";
		p.layer = 11;
		Box(p, 1, 2);
		CharacterController2D cc = p.AddComponent<CharacterController2D>();
		cc.platformMask = Solid | OneWay;
		cc.oneWayPlatformMask = OneWay;
		Anim(p, Clip("Idle", 4, true), Clip("Walk", 6, true), Clip("Jump", 3), Clip("DoubleJump", 3), Clip("Fall", 2, true),
			Clip("MeleeAttack", 3, false, "NormalAttack", 1), Clip("SpellAttack", 4), Clip("Dead", 4));
		PlayerController pc = p.AddComponent<PlayerController>();
		pc.parameters = new PlayerParameters();
		pc.footStep = Sfx("FootStep");
		pc.jumpSfx = Sfx("Jump");
		pc.doubleJumpSfx = Sfx("DoubleJump");
		pc.landingSfx = Sfx("Landing");
		pc.attackSfx = new[] { Sfx("Attack0"), Sfx("Attack1"), Sfx("Attack2") };
		pc.secretFoundSfx = new[] { Sfx("SecretFound") };
		pc.enemyDestoyShoutSfx = new[] { Sfx("Shout") };
		pc.lifeCollectFX = Fx<PlayLifeFxAnimation>("LifeCollectFX");
		pc.manacollectFX = Fx<PlayManaFxAnimation>("ManaCollectFX");
		pc.playerDeathFX = Fx<PlayPlayerDeathFX>("PlayerDeathFX");
		p.AddComponent<PlayerAttack>()._spellAttackObject = Spell();
		p.AddComponent<PlayerAnimator>();
		p.AddComponent<PlayerHealth>().getHitSfx = Sfx("PlayerGetHit");
		p.AddComponent<PlayerAttributes>().attackValues = new[] { new SwordAttributes() };
		p.AddComponent<PlayerSpellAttack>();
		Art(p);
		return p;
	}

	/// <summary>
	/// The spell is a straight, gravity-free shot with an initial force of 10 and a lifetime of
	/// 1.5. It is destroyed on walls, deals 20 through SpellAttackHit, and Frost adds the freeze on
	/// hit.
	/// </summary>
	static GameObject Spell() {
		GameObject s = EngineHost.Prefab("SpellAttack");
		Box(s, 0.6f, 0.6f, true);
		Art(s);
		RangedAttackObject r = s.AddComponent<RangedAttackObject>();
		r.platformMask = Solid;
		r.snapToGround = false;
		r.initialForceY = 0;
		r.initialForceX = 10;
		r.destroyOnWallCollide = r.useLifeTime = true;
		r.lifeTime = 1.5f;
		r.destroyFxName = "";
		s.AddComponent<SpellAttackHit>().attackStrength = 20;
		Frost(s);
		return s;
	}

	/// <summary>
	/// The effect's one clip shares the prefab's name and has 4 frames. It sends MsgDisableFx on
	/// frame 3, the last frame, and T is the script that plays it.
	/// </summary>
	static GameObject Fx<T>(string name) where T : Component {
		GameObject f = EngineHost.Prefab(name);
		Anim(f, Clip(name, 4, false, "MsgDisableFx", 3));
		f.AddComponent<T>();
		Art(f);
		return f;
	}

	static GameObject Villager(string name) {
		GameObject v = EngineHost.Prefab("Villager");
		Box(v, 1, 2, true);
		v.AddComponent<VillagerAnimation>().villagerName = name;
		v.AddComponent<VillagerSpeechTrigger>().sfx = Sfx("VillagerThanks");
		v.AddComponent<ActivateByCamera>();
		Anim(Art(v).gameObject, Clip("Idle", 4, true));
		return v;
	}

	/// <summary>
	/// Both ends of a door pair take the same doorId: 1 by default here, and 2 for the enemies'
	/// pair. The trigger sits at z -1, while its spawn point is moved to z 0 at the same x.
	/// </summary>
	static void CaveDoor(string name, float x, int doorId = 1) {
		GameObject g = Go(name, null, x, 1);
		g.transform.position = new Vector3(x, 1, -1);
		Box(g, 2, 2, true);
		LevelDoorTrigger t = g.AddComponent<LevelDoorTrigger>();
		t.doorId = doorId;
		t.spawnPoint = Go("Spawn", g, 0, 0).transform;
		t.spawnPoint.position = new Vector3(x, 1, 0);
		GameObject tap = Go("TapToEnter", g, 0, 2);
		t.tapToEnter = tap.AddComponent<SpriteRenderer>();
		CaveEnterSpriteSwitch sw = tap.AddComponent<CaveEnterSpriteSwitch>();
		sw.tapToEnter = EngineHost.CreateSprite("TapToEnter");
		sw.pressXToEnter = EngineHost.CreateSprite("PressXToEnter");
	}

	// A breakable on the layer the sword and spell hit: at zero health it tells its other scripts (MsgOnHealthIsZero).
	static HealthBase Breakable(string name, float x, float y, float w, float h, int health, params DropItems[] drops) {
		GameObject g = Go(name, null, x, y);
		g.layer = Objects;
		Box(g, w, h);
		Art(g);
		HealthBase hb = Health<HealthBase>(g, health, drops);
		hb.destroyOnZeroHealth = hb.showHealthBar = false;
		return hb;
	}

	// What the sword and spell hit: health, drops, the pooled hit and break effects and the flash.
	static T Health<T>(GameObject g, int health, DropItems[] drops) where T : HealthBase {
		T hb = g.AddComponent<T>();
		hb.health = health;
		hb.dropItems = drops;
		hb.getHitFxName = "HitFX";
		hb.destroyFxName = "BreakFX";
		hb.spriteFlashMaterial = _flash;
		return hb;
	}

	// A pickup placed in the level at (x, 0.5), or a drop prefab that pops out and falls where it is dropped.
	static GameObject Pickup(string name, bool drop, float x) {
		GameObject g = drop ? EngineHost.Prefab(name) : Go(name, null, x, 0.5f);
		g.AddComponent<CircleCollider2D>().isTrigger = true;
		g.GetComponent<CircleCollider2D>().radius = 0.4f;
		Anim(g, Clip(name, 4, true));
		g.AddComponent<CollectibleAnimation>();
		g.AddComponent<ActivateByCamera>();
		Art(g);
		if (drop) g.AddComponent<CollectibleMovementBasic>().platformMask = Solid | OneWay;
		return g;
	}

	/// <summary>
	/// The value goes into the object's name, so "Gold_1" and "Gold_5" each get their own sprite
	/// and clip names.
	/// </summary>
	static GameObject Gold(int value, bool drop, float x = 0) {
		GameObject g = Pickup("Gold_" + value, drop, x);
		CollectGold c = g.AddComponent<CollectGold>();
		c.goldValue = value;
		c.collectSfx = Sfx("CollectGold");
		return g;
	}

	static GameObject Life(bool drop, float x = 0) {
		GameObject g = Pickup("Life", drop, x);
		CollectLife c = g.AddComponent<CollectLife>();
		c.collectSfx = Sfx("CollectLife");
		c.playerSfx = Sfx("PlayerLife");
		return g;
	}

	static GameObject Mana(bool drop, float x = 0) {
		GameObject g = Pickup("Mana", drop, x);
		CollectMana c = g.AddComponent<CollectMana>();
		c.collectSfx = Sfx("CollectMana");
		c.playerSfx = Sfx("PlayerMana");
		return g;
	}

	// A solid block from x0 to x1 whose top is at top, down to y -1 unless a height is given.
	static GameObject Ground(string name, float x0, float x1, float top, float height = 0) {
		if (height == 0) height = top + 1;
		GameObject g = Go(name, null, (x0 + x1) / 2, top - height / 2);
		g.layer = 8;
		Box(g, x1 - x0, height);
		return g;
	}

	// An object at a local position under parent (a prefab's part when parent is a prefab).
	static GameObject Go(string name, GameObject parent, float x, float y) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false) {
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// The sprite goes on a child named "_Sprites" and takes the object's name at the time of the
	/// call, so renaming the object later does not change its sprite.
	/// </summary>
	static SpriteRenderer Art(GameObject g) {
		SpriteRenderer r = Go("_Sprites", g, 0, 0).AddComponent<SpriteRenderer>();
		r.sprite = EngineHost.CreateSprite(g.name);
		return r;
	}

	static void Anim(GameObject g, params SpriteAnimator.Animation[] clips) {
		g.AddComponent<SpriteAnimator>().animations = clips;
	}

	// A clip of blank frames; a frame event sends message when frame at shows.
	static SpriteAnimator.Animation Clip(string name, int frames, bool loop = false, string message = null, int at = 0) {
		SpriteAnimator.Animation a = new SpriteAnimator.Animation { name = name, loop = loop, frames = new Sprite[frames], frameRate = 15 };
		for (int i = 0; i < frames; i++) a.frames[i] = EngineHost.CreateSprite(name + "_" + i);
		if (message != null) a.events = new[] { new SpriteAnimator.FrameEvent { frame = at, message = message } };
		return a;
	}

	/// <summary>
	/// Every sound in these scenes is made through this line, so changing it changes all of them.
	/// </summary>
	static AudioClip Sfx(string name) { return EngineHost.CreateClip(name, 0.3f); }
}
