/*
 * Install hands Build to the engine, which calls it with a scene's name while loading, and Build
 * picks that scene's maker. The start room first makes the kept objects, then the per-scene set
 * from Common, then its own objects. The title and multiplayer scenes skip Common, and any name
 * that is not matched goes to Boss. Every maker works through Make, Child and Asset: Make puts an
 * object in the scene, Asset makes a prefab and records it in the shared assets set, and Child
 * makes a prefab's child a prefab too by checking the set. The engine runs the builder with its
 * building flag on, so Awake and OnEnable come only after the whole scene exists, and makers can
 * fill fields and flags on new components before those components run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds each scene that the scripts load, with the objects they look up by name or tag, the
// components and prefab fields they use, and blank prefabs where art would be. The objects kept
// across loads are made once, with the start room. Dungeon floors and the store are in
// ScenesDungeon.cs, the boss levels in ScenesBoss.cs.
public static partial class Scenes
{
	/// <summary>
	/// Build order: the engine takes a scene's index as its place here through Array.IndexOf, so
	/// Title is 0, StartRoom is 1 and "Dungeon 1" is 2. A name that is missing here loads with
	/// index -1.
	/// </summary>
	public static readonly string[] Names = { "Title", "StartRoom", "Dungeon 1", "Dungeon 2", "Dungeon 3", "Dungeon 4", "Dungeon 5", "Store",
		"BossLevel001", "BossLevel002", "BossLevel003", "BossLevel004", "BossLevel004_Arena", "BetaThankYou", "Multiplayer" };

	// The scene's own HUD, looked up again by ScoreKeeper on every load.
	static readonly string[] hudTexts = { "ScoreAmount", "ScoreAmountOL", "DungeonFloor", "DungeonFloorOL" };
	/// <summary>
	/// Made under HUD/ComboPanel by Common, next to the Combo_Slider, so every scene but the title
	/// and multiplayer has them.
	/// </summary>
	static readonly string[] comboTexts = { "ComboCountOutline", "ComboCountFill" };
	// The item panel that itemGenerator fills.
	static readonly string[] itemImages = { "ItemInfoPanel", "AccessoryInfoPanel", "Arrow_Up", "Arrow_Down", "ArmorIcon", "WeaponIcon", "HelmetIcon", "RelicIcon", "GearIcon" };
	/// <summary>
	/// Made once under the kept ItemInfoCanvas, after the images, all at the canvas origin.
	/// </summary>
	static readonly string[] itemTexts = { "AccessoryText", "ItemName", "HP_Amount", "Atk_Amount", "Mov_Amount", "Def_Amount", "HP_Change", "Atk_Change", "Mov_Change", "Def_Change" };
	// The bestiary's counters and bonus bars.
	static readonly string[] bestiaryTexts = { "ToothyDeathCount", "SlimeDeathCount", "SnakeHeadDeathCount", "DiseasedDeathCount", "ScreamerDeathCount",
		"RogueToothyDeathCount", "RogueSnakeHeadDeathCount", "DevourerDeathCount", "WretchDeathCount", "SquandererDeathCount", "WalleyeDeathCount",
		"TotalKillCount", "DeathCount_Amount", "ObjectsBroken_Amount", "FurthestDepth_Amount", "HighestCombo_Amount", "Highscore_Amount", "TotalCoins_Amount" };
	/// <summary>
	/// Each name gives a "&lt;name&gt;BonusBar" slider with a maximum of 1000 and a
	/// "&lt;name&gt;BonusFill" image under it. For example, "Slime" gives SlimeBonusBar with
	/// SlimeBonusFill.
	/// </summary>
	static readonly string[] bestiaryBars = { "Toothy", "Slime", "SnakeHead", "Diseased", "Devourer" };

	/// <summary>Hands the engine this scene builder and the scene list.</summary>
	public static void Install()
	{
		// Must run before the first scene load, because the engine's pending load calls
		// SceneBuilder only if it is set.
		Engine.SceneBuilder = Build;
		Engine.Scenes = Names;
	}

	/// <summary>
	/// Dispatches on the exact name, except that any "Dungeon " name goes to Dungeon. Every
	/// BossLevel name, including BossLevel004_Arena, and any unknown name fall through to Boss.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "Title") { Title(); return; }
		// Kept must run before Common and StartRoom, so the kept player and canvases already exist
		// when the room's objects are made. In this file only this branch calls Kept.
		if (name == "StartRoom") { Kept(); Common(); StartRoom(); return; }
		// Common returns the scene's BoardCreator, and the flag is set on it before the scene is
		// activated, so the board sees the flag when its own Awake and Start run.
		if (name.StartsWith("Dungeon ")) { Common().dungeon = true; Dungeon(); return; }
		if (name == "Store") { Common().shop = true; Store(); return; }
		if (name == "BetaThankYou") { Common(); BetaThankYou(); return; }
		if (name == "Multiplayer") { Multiplayer(); return; }
		Boss(name);
	}

	// ---- making objects ----

	public static GameObject Make(string name, params Type[] parts)
	{
		// No prefab check here, unlike Child: the object always goes into the scene. During a
		// build, its behaviours wait for the engine's activation pass.
		GameObject go = new GameObject(name);
		foreach (Type part in parts) go.AddComponent(part);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, float x, float y, params Type[] parts)
	{
		// A parent whose root is a recorded asset gets an asset child, so a prefab's parts stay
		// out of the scene along with it. For example, SoulShotTracker under the SoulShot prefab
		// is made this way.
		GameObject go = assets.Contains(parent.transform.root.gameObject) ? Asset(name, parts) : Make(name, parts);
		go.transform.SetParent(parent.transform);
		// Set after parenting, so x and y are offsets from the parent, not world coordinates.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A blank prefab: an asset with the given components, where art would be.</summary>
	public static GameObject Asset(string name, params Type[] parts)
	{
		// Engine.Prefab makes an object that stays out of the scene. Recording it lets Child treat
		// its descendants as assets too.
		GameObject go = Engine.Prefab(name);
		assets.Add(go);
		foreach (Type part in parts) go.AddComponent(part);
		return go;
	}

	/// <summary>
	/// Shared by every build and never cleared in this file, so prefabs from earlier loads stay in
	/// it.
	/// </summary>
	static readonly System.Collections.Generic.HashSet<GameObject> assets = new System.Collections.Generic.HashSet<GameObject>();

	public static GameObject At(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Size is a side length for a box and a radius for a circle. For example,
	/// Trigger&lt;BoxCollider2D&gt;(go, 0.8f) gives a 0.8 by 0.8 box, while a circle of 4 spans 8.
	/// Other collider types keep their default shape.
	/// </summary>
	public static T Trigger<T>(GameObject go, float size) where T : Collider2D, new()
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = true;
		if (collider is BoxCollider2D box) box.size = new Vector2(size, size);
		if (collider is CircleCollider2D circle) circle.radius = size;
		return collider;
	}

	/// <summary>Closes a scene: four thick walls tagged OuterWall, their inner sides on the given lines, where lasers end.</summary>
	static void OuterWalls(float left, float right, float bottom, float top)
	{
		const float thick = 20;	// more than a laser flies in one physics step
		// The top and bottom walls span the gap plus both wall thicknesses, so they cover the
		// corners. The side walls span only the gap. For OuterWalls(-60, 60, -60, 60), the top
		// wall is 160 by 20 centred at (0, 70), and the left wall is 20 by 120 centred at (-70,
		// 0).
		float width = right - left + 2 * thick, height = top - bottom;
		foreach ((float x, float y, float w, float h) in new[] { ((left + right) / 2, top + thick / 2, width, thick), ((left + right) / 2, bottom - thick / 2, width, thick),
			(left - thick / 2, (bottom + top) / 2, thick, height), (right + thick / 2, (bottom + top) / 2, thick, height) })
		{
			GameObject wall = At(Make("OuterWall", typeof(BoxCollider2D)), x, y);
			wall.tag = "OuterWall";
			wall.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
		}
	}

	static void Texts(GameObject parent, params string[] names)
	{
		// Every text sits at its parent's origin. Scripts find these by name, not by place.
		foreach (string name in names) Child(parent, name, 0, 0, typeof(Text));
	}

	static void Images(GameObject parent, params string[] names)
	{
		foreach (string name in names) Child(parent, name, 0, 0, typeof(Image));
	}

	// ---- objects kept across loads, made with the start room ----

	static void Kept()
	{
		// Each kept object is guarded by a lookup by name, so loading the start room again makes
		// only those that are no longer there.
		if (GameObject.Find("Player") == null) Player();
		if (GameObject.Find("ScoreKeeper") == null) ScoreKeeperObject();
		if (GameObject.Find("PlayerStatusCanvas") == null) StatusCanvas();
		if (GameObject.Find("ItemInfoCanvas") == null)
		{
			// Carries a DontDestroyOnLoad component, as do the minimap camera below and the how-to
			// canvas in Common.
			GameObject items = Make("ItemInfoCanvas", typeof(Canvas), typeof(DontDestroyOnLoad));
			Images(items, itemImages);
			Texts(items, itemTexts);
		}
		// Only the orthographic size is set, to 20. The camera stays at the origin.
		if (GameObject.Find("MiniMap_Camera") == null) Make("MiniMap_Camera", typeof(Camera), typeof(DontDestroyOnLoad)).GetComponent<Camera>().orthographicSize = 20;
		if (GameObject.Find("SoundManager") == null)
		{
			// Its two AudioSources are children, Effects and Music, and each music field gets a
			// clip of its own.
			Completed.SoundManager sound = Make("SoundManager", typeof(Completed.SoundManager)).GetComponent<Completed.SoundManager>();
			sound.efxSource = Child(sound.gameObject, "Effects", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
			sound.musicSource = Child(sound.gameObject, "Music", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
			sound.dungeon001Music = Clip("Dungeon001Music"); sound.dungeon002Music = Clip("Dungeon002Music");
			sound.dungeon003Music = Clip("Dungeon003Music"); sound.dungeon004Music = Clip("Dungeon004Music");
			sound.dungeon005Music = Clip("Dungeon005Music"); sound.shopMusic = Clip("ShopMusic");
			sound.boss001Music = Clip("Boss001Music"); sound.boss002Music = Clip("Boss002Music");
			sound.boss003Music = Clip("Boss003Music"); sound.boss004Music = Clip("Boss004Music");
		}
	}

	/// <summary>
	/// A fresh AudioClip that carries only a name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Player()
	{
		// Has a BoxCollider2D of 0.6 by 0.6 that is not a trigger, next to the Rigidbody2D.
		GameObject go = Make("Player", typeof(PlayerMovement), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(AnimationEvents));
		go.tag = "Player";
		go.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		PlayerMovement player = go.GetComponent<PlayerMovement>();
		player.baseMaxHealth = 100;
		player.baseAttack = 10;
		player.baseDefense = 20;
		player.baseSpeed = 3;
		player.criticalHitChance = 10;
		player.cloverBonus = 10;

		AnimationEvents steps = go.GetComponent<AnimationEvents>();
		// Foot points sit 0.3 below the centre, 0.1 to either side.
		steps.rightStep = Child(go, "RightStep", 0.1f, -0.3f);
		steps.leftStep = Child(go, "LeftStep", -0.1f, -0.3f);
		steps.stepParticle = Asset("StepParticle", typeof(destroyParticles));
		steps.bloodStepParticle = Asset("BloodStepParticle", typeof(destroyParticles));
		steps.bloodyFootprint = Asset("BloodyFootprint", typeof(destroyParticles));
		steps.flameStepFootPrint = Asset("FlameStepFootPrint", typeof(flameStepDamageVolume));
		// The flame footprint prefab gets a trigger of radius 0.3 and a time limit of 2.
		Trigger<CircleCollider2D>(steps.flameStepFootPrint, 0.3f);
		steps.flameStepFootPrint.GetComponent<flameStepDamageVolume>().timeLimit = 2;

		// The four swing volumes sit 0.7 from the centre. Their direction flags must be set before
		// the Laser loop, because Laser copies up, down, left and right from the volume into its
		// laser prefab.
		player.attackUp = AttackVolume(go, "AttackUp", 0, 0.7f);
		player.attackDown = AttackVolume(go, "AttackDown", 0, -0.7f);
		player.attackLeft = AttackVolume(go, "AttackLeft", -0.7f, 0);
		player.attackRight = AttackVolume(go, "AttackRight", 0.7f, 0);
		player.attackUp.GetComponent<playerAttackVolume>().up = true;
		player.attackDown.GetComponent<playerAttackVolume>().down = true;
		player.attackLeft.GetComponent<playerAttackVolume>().left = true;
		player.attackRight.GetComponent<playerAttackVolume>().right = true;
		foreach (GameObject volume in new[] { player.attackUp, player.attackDown, player.attackLeft, player.attackRight }) Laser(volume);

		// A 0.5 trigger one unit to the right, given the player's PlayerMovement.
		GameObject wallCheck = Child(go, "OuterWallCheck", 1, 0, typeof(outerWallCheck));
		wallCheck.GetComponent<outerWallCheck>().player = player;
		Trigger<BoxCollider2D>(wallCheck, 0.5f);

		// Each orbiting power points back at the player object and has its own trigger. The orb
		// sits at 1.2 to the right with speed 180.
		player.devilsOrb = Child(go, "DevilsOrb", 1.2f, 0, typeof(devilsOrb));
		player.devilsOrb.GetComponent<devilsOrb>().player = go;
		player.devilsOrb.GetComponent<devilsOrb>().speed = 180;
		Trigger<CircleCollider2D>(player.devilsOrb, 0.25f);

		player.blueBotsEye = Child(go, "BlueBotsEye", -0.8f, 0.8f, typeof(blueBotsEye));
		blueBotsEye eye = player.blueBotsEye.GetComponent<blueBotsEye>();
		eye.shootRange = 4;
		eye.shootTimer = 15;
		eye.projectile = Projectile("BlueBotShot", true);
		eye.blastParticle = Asset("BlastParticle", typeof(destroyParticles));
		// A radius of 4, equal to the eye's shootRange of 4.
		Trigger<CircleCollider2D>(player.blueBotsEye, 4);

		player.legendsShield = Child(go, "LegendsShield", 0, 1.2f, typeof(legendsShield));
		player.legendsShield.tag = "Shield";
		player.legendsShield.GetComponent<legendsShield>().player = go;
		player.legendsShield.GetComponent<legendsShield>().speed = 120;
		// The shield's own sprite child is the Transform handed to shieldEffects as originalScale.
		player.legendsShield.AddComponent<shieldEffects>().originalScale = Child(player.legendsShield, "ShieldSprite", 0, 0, typeof(SpriteRenderer)).transform;
		Trigger<BoxCollider2D>(player.legendsShield, 0.5f);

		GameObject launcher = Child(go, "SoulLauncher", 0, 0, typeof(launcherScript));
		launcherScript launch = launcher.GetComponent<launcherScript>();
		launch.launchPoint_R = LaunchPoint(launcher, "LaunchPoint_R", 0.5f, 0);
		launch.launchPoint_L = LaunchPoint(launcher, "LaunchPoint_L", -0.5f, 0);
		launch.launchPoint_T = LaunchPoint(launcher, "LaunchPoint_T", 0, 0.5f);

		// Unlike the swing volumes, whose colliders AttackVolume turns off, the first two boss
		// abilities have their trigger switched on. They are still hidden by the loop below.
		player.boss001Ability = AttackVolume(go, "Boss001Ability", 0, 0);
		player.boss001Ability.GetComponent<playerAttackVolume>().isBoss001Ability = true;
		player.boss001Ability.GetComponent<BoxCollider2D>().enabled = true;
		player.boss002Ability = AttackVolume(go, "Boss002Ability", 0, 0);
		player.boss002Ability.GetComponent<playerAttackVolume>().isBoss002Ability = true;
		player.boss002Ability.GetComponent<BoxCollider2D>().enabled = true;
		player.boss003Ability = Child(go, "Boss003Ability", 0, 0);
		player.boss004Ability = Child(go, "Boss004Ability", 0, 0);
		// Switched off after they are set up. Because the scene is still being built, their
		// behaviours get no Awake until something activates them.
		foreach (GameObject power in new[] { player.devilsOrb, player.blueBotsEye, player.legendsShield, player.boss001Ability, player.boss002Ability, player.boss003Ability, player.boss004Ability })
			power.SetActive(false);

		Child(go, "Shadow", 0, -0.4f, typeof(SpriteRenderer)).tag = "PlayerShadow";

		// The death screen on a canvas of its own, shown over the game, kept and restarted with the player.
		GameObject death = Child(Child(go, "DeathCanvas", 0, 0, typeof(Canvas)), "DeathScreen", 0, 0, typeof(Image));
		Child(death, "DeadRestartButton", 0, 0, typeof(Button), typeof(Text)).GetComponent<Text>().text = "YOU DIED - RESTART";
		// Hidden here and handed to the player, which owns showing it.
		death.SetActive(false);
		player.deathScreen = death;
	}

	static GameObject AttackVolume(GameObject player, string name, float x, float y)
	{
		// Every volume is tagged PlayerAttackVolume and starts with a 0.8 trigger that is switched
		// off. Each one gets its own BreakParticles prefab.
		GameObject volume = Child(player, name, x, y, typeof(playerAttackVolume));
		volume.tag = "PlayerAttackVolume";
		Trigger<BoxCollider2D>(volume, 0.8f).enabled = false;
		volume.GetComponent<playerAttackVolume>().breakParticles = Asset("BreakParticles", typeof(destroyParticles));
		return volume;
	}

	/// <summary>Lets an attack volume fire a laser of its own direction, which flies until a wall stops it.</summary>
	static void Laser(GameObject volume)
	{
		playerAttackVolume swing = volume.GetComponent<playerAttackVolume>();
		swing.canFireLaser = true;
		// A separate Laser prefab per volume, with a body, so each of the four directions fires
		// its own copy.
		swing.laserProjectile = Asset("Laser", typeof(playerAttackVolume), typeof(Rigidbody2D));
		playerAttackVolume laser = swing.laserProjectile.GetComponent<playerAttackVolume>();
		laser.isLaser = true;
		laser.up = swing.up; laser.down = swing.down; laser.left = swing.left; laser.right = swing.right;
		Trigger<BoxCollider2D>(swing.laserProjectile, 0.3f);
	}

	static GameObject LaunchPoint(GameObject launcher, string name, float x, float y)
	{
		// Each launch point has a 15 shoot timer, a trigger of radius 3, and its own SoulShot
		// prefab, which carries an exploding blast and a tracker child.
		GameObject point = Child(launcher, name, x, y, typeof(launcherPoint));
		launcherPoint shooter = point.GetComponent<launcherPoint>();
		shooter.shootTimer = 15;
		shooter.seekingProjectile = Asset("SoulShot", typeof(seekingProjectile), typeof(Rigidbody2D));
		seekingProjectile shot = shooter.seekingProjectile.GetComponent<seekingProjectile>();
		shot.speed = 5;
		shot.rotatingSpeed = 200;
		shot.destroyTimeLimit = 3;
		shot.explosion = Asset("SoulShotExplosion", typeof(destroyParticles));
		// The blast hurts what it reaches; the tracker finds what the shot steers to.
		shot.explosion.AddComponent<explosionVolume>().soulExplosion = true;
		Trigger<CircleCollider2D>(shot.explosion, 1);
		Trigger<CircleCollider2D>(Child(shooter.seekingProjectile, "SoulShotTracker", 0, 0, typeof(soulShotTracker)), 2);
		// The shot's own trigger of radius 0.2 is smaller than the tracker's radius of 2 and the
		// explosion's radius of 1.
		Trigger<CircleCollider2D>(shooter.seekingProjectile, 0.2f);
		Trigger<CircleCollider2D>(point, 3);
		return point;
	}

	/// <summary>A shot prefab: projectile with a body and a small trigger, lasting three seconds.</summary>
	public static GameObject Projectile(string name, bool playerShot)
	{
		// Each call makes a new prefab with its own hit and wall-hit particle prefabs. The
		// caller's flag says whose shot it is.
		GameObject shot = Asset(name, typeof(projectile), typeof(Rigidbody2D));
		shot.tag = "Projectile";
		projectile bullet = shot.GetComponent<projectile>();
		bullet.playerProjectile = playerShot;
		bullet.speed = 18000;
		bullet.destroyTimeLimit = 3;
		bullet.hitParticle = Asset("HitParticle", typeof(destroyParticles));
		bullet.wallHitParticle = Asset("WallHitParticle", typeof(destroyParticles));
		Trigger<CircleCollider2D>(shot, 0.15f);
		return shot;
	}

	static void ScoreKeeperObject()
	{
		GameObject go = Make("ScoreKeeper", typeof(ScoreKeeper), typeof(Fading));
		ScoreKeeper keeper = go.GetComponent<ScoreKeeper>();
		keeper.isBeta = Environment.GetEnvironmentVariable("BETA") == "1";	// the beta build's run: BETA=1 dotnet run --project example
		keeper.headChunk = Chunk("HeadChunk");
		keeper.armChunk = Chunk("ArmChunk");
		keeper.legChunk = Chunk("LegChunk");
		// The fade image is a child of the kept ScoreKeeper, so it lasts as long as the
		// ScoreKeeper does.
		go.GetComponent<Fading>().fadeImage = Child(go, "FadeImage", 0, 0, typeof(Image)).GetComponent<Image>();
	}

	public static Rigidbody2D Chunk(string name)
	{
		// A prefab tagged EnemyChunks with a trigger of radius 0.2. Callers get its Rigidbody2D,
		// not the object.
		GameObject chunk = Asset(name, typeof(Rigidbody2D), typeof(SpriteRenderer));
		chunk.tag = "EnemyChunks";
		Trigger<CircleCollider2D>(chunk, 0.2f);
		return chunk.GetComponent<Rigidbody2D>();
	}

	static void StatusCanvas()
	{
		GameObject canvas = Make("PlayerStatusCanvas", typeof(Canvas), typeof(playerUIKeep));
		// The status canvas starts hidden. Its controls are children made below.
		canvas.GetComponent<Canvas>().enabled = false;
		Child(canvas, "PauseZone", 0, 0, typeof(pauseScript), typeof(Button)).GetComponent<pauseScript>().isPauseToggle = true;
		GameObject map = Child(canvas, "MiniMapButton", 0, 0, typeof(miniMapButton), typeof(Button));
		// The fullscreen map is a sibling of the button under the canvas, and it starts hidden.
		map.GetComponent<miniMapButton>().fullscreenMap = Child(canvas, "FullscreenMap", 0, 0, typeof(Image));
		map.GetComponent<miniMapButton>().fullscreenMap.SetActive(false);
		optionToggles shake = Child(canvas, "ShakeToggle", 0, 0, typeof(optionToggles), typeof(Toggle)).GetComponent<optionToggles>();
		// Each toggle gets both its kind flag and its starting state set to true.
		shake.isShakeToggle = shake.shakeOn = true;
		optionToggles sound = Child(canvas, "SoundToggle", 0, 0, typeof(optionToggles), typeof(Toggle)).GetComponent<optionToggles>();
		sound.isAudioToggle = sound.soundOn = true;
		Child(canvas, "DebugButtons", 0, 0, typeof(DebugButtons));
		Child(canvas, "PlayTimer", 0, 0, typeof(PlayTimerScript));
		Child(canvas, "PlayTime", 0, 0, typeof(Text), typeof(playtimeAmount));
		Child(canvas, "UIEvents", 0, 0, typeof(eventsForUI), typeof(AudioSource));
		Child(canvas, "DeathScreenControls", 0, 0, typeof(deathScreenControls));
	}

	// ---- objects of every scene but the title ----

	static BoardCreator Common()
	{
		// A fresh GameManager, camera and path object are made on every load, next to the kept
		// ones.
		BoardCreator board = Make("GameManager", typeof(BoardCreator)).GetComponent<BoardCreator>();
		GameObject camera = Make("Main Camera", typeof(Camera), typeof(cameraShake), typeof(PixelCamera));
		camera.tag = "MainCamera";
		// At z -10, so the camera sits in front of the 2D plane at z 0.
		camera.transform.position = new Vector3(0, 0, -10);
		Make("AstarPath", typeof(AstarPath));
		Make("SpawnPoint", typeof(spawnPlayer));
		// Guarded by name, so it is made only when none is left from an earlier load.
		if (GameObject.Find("HowToUsePower_Canvas") == null)
		{
			// Kept so that a boss power taken or unloaded finds it; it goes once it has been shown.
			GameObject howTo = Make("HowToUsePower_Canvas", typeof(Canvas), typeof(howToCanvasScript), typeof(DontDestroyOnLoad));
			howTo.GetComponent<Canvas>().enabled = false;
			howTo.GetComponent<howToCanvasScript>().timeLimit = 5;
		}
		// An empty object that carries only its name.
		Make("CF2-Rig");
		GameObject hud = Make("HUD", typeof(Canvas));
		Texts(hud, hudTexts);
		// The hierarchy is HUD/ComboPanel/Combo_Slider/ComboFill, with the two combo texts beside
		// the slider.
		GameObject combo = Child(hud, "ComboPanel", 0, 0);
		GameObject slider = Child(combo, "Combo_Slider", 0, 0, typeof(Slider));
		Child(slider, "ComboFill", 0, 0, typeof(Image));
		Texts(combo, comboTexts);
		GameObject announcement = Child(hud, "ComboAnnouncementPanel", 0, 0, typeof(Animator));
		Texts(announcement, "ComboAnn_Fill", "ComboAnn_Outline");
		GameObject title = Child(hud, "DungeonNamePanel", 0, 0, typeof(Animator));
		Texts(title, "DungeonName_Fill", "DungeonName_Outline");
		// Returned so that Build can set the dungeon or shop flag before activation.
		return board;
	}

	// ---- index 0: the title ----

	static void Title()
	{
		// The title gets none of Common's objects, only its own camera and buttons.
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		Make("StartButton", typeof(startButton), typeof(Button), typeof(Text)).GetComponent<Text>().text = "START";
		Make("LeaderboardButton", typeof(startButton), typeof(Button), typeof(Text)).GetComponent<Text>().text = "LEADERBOARD";
		Make("SubmitScoreButton", typeof(submitHighScore), typeof(Button), typeof(Text)).GetComponent<Text>().text = "SUBMIT HIGHSCORE";
		Make("DebugButtons", typeof(DebugButtons));
		Make("GameCenter", typeof(gameCenterLoadView));
		Make("Backdrop", typeof(SpriteRenderer), typeof(scroll));
		Make("TouchControlsHint", typeof(PlatformSpecificItem));
		Make("ConsolePro", typeof(FlyingWormConsole3.ConsoleProRemoteServer));
	}

	// ---- index 1: the start room ----

	static void StartRoom()
	{
		GameObject items = Make("StartingRoomItems", typeof(startingRoomItems));
		startingRoomItems gear = items.GetComponent<startingRoomItems>();
		// Each tier from 1 to 5 gets one weapon, one helmet and one armor. Gear places all tiers
		// of a slot on the same spot.
		gear.startingWeapon1 = Gear("Weapon1", 1, "weapon"); gear.startingHelmet1 = Gear("Helmet1", 1, "helmet"); gear.startingArmor1 = Gear("Armor1", 1, "armor");
		gear.startingWeapon2 = Gear("Weapon2", 2, "weapon"); gear.startingHelmet2 = Gear("Helmet2", 2, "helmet"); gear.startingArmor2 = Gear("Armor2", 2, "armor");
		gear.startingWeapon3 = Gear("Weapon3", 3, "weapon"); gear.startingHelmet3 = Gear("Helmet3", 3, "helmet"); gear.startingArmor3 = Gear("Armor3", 3, "armor");
		gear.startingWeapon4 = Gear("Weapon4", 4, "weapon"); gear.startingHelmet4 = Gear("Helmet4", 4, "helmet"); gear.startingArmor4 = Gear("Armor4", 4, "armor");
		gear.startingWeapon5 = Gear("Weapon5", 5, "weapon"); gear.startingHelmet5 = Gear("Helmet5", 5, "helmet"); gear.startingArmor5 = Gear("Armor5", 5, "armor");
		// The floor portals follow the pattern floor = 9 × boss + 1 and y = 2 × boss. For example,
		// FloorPortal37 leads to floor 37, holds BossPortal004, and sits at (-3, 8).
		gear.floorPortal10 = FloorPortal("FloorPortal10", 10, 1, -3, 2);
		gear.floorPortal19 = FloorPortal("FloorPortal19", 19, 2, -3, 4);
		gear.floorPortal28 = FloorPortal("FloorPortal28", 28, 3, -3, 6);
		gear.floorPortal37 = FloorPortal("FloorPortal37", 37, 4, -3, 8);

		// The door at (0, 6) has a 1 by 1 trigger and a DoorBlock child half a unit below it.
		GameObject door = At(Make("DungeonDoor", typeof(loadDungeon)), 0, 6);
		Trigger<BoxCollider2D>(door, 1);
		door.GetComponent<loadDungeon>().doorBlock = Child(door, "DoorBlock", 0, -0.5f, typeof(BoxCollider2D));

		GameObject bestiary = Make("BestiaryCanvas", typeof(Canvas), typeof(bestiaryClose));
		bestiary.GetComponent<Canvas>().enabled = false;
		Texts(bestiary, bestiaryTexts);
		foreach (string monster in bestiaryBars)
		{
			GameObject bar = Child(bestiary, monster + "BonusBar", 0, 0, typeof(Slider));
			// The same maximum of 1000 applies to every bar.
			bar.GetComponent<Slider>().maxValue = 1000;
			Child(bar, monster + "BonusFill", 0, 0, typeof(Image));
		}
		// The two machines sit at (-3, -3) and (0, -3), each with its own load flag.
		Machine("BestiaryMachine", -3, -3).bestiaryLoad = true;
		Machine("SharingMachine", 0, -3).everyplayLoad = true;
		// A path agent in the far corner: it asks its path to the player at its start and walks it.
		At(Make("PathAgent", typeof(Pathfinding.Seeker), typeof(AstarAI)), -16, -8);
		// Beyond the agent and the far spots the player is taken to.
		OuterWalls(-60, 60, -60, 60);
	}

	/// <summary>A start room item of the given tier (its rarity and level), kept still by startRoomItem.</summary>
	static GameObject Gear(string name, int tier, string slot)
	{
		// Only the slot decides the place: weapons at (3, 0), helmets at (3, 2), and armor or any
		// other slot at (3, -2). The tier does not move an item.
		float x = 3, y = slot == "weapon" ? 0 : slot == "helmet" ? 2 : -2;
		GameObject go = At(Make(name, typeof(itemGenerator), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer)), x, y);
		Trigger<BoxCollider2D>(go, 0.8f);
		itemGenerator item = go.GetComponent<itemGenerator>();
		item.startRoomItem = true;
		// One slot flag and one kind flag are set for "weapon", "helmet" or "armor". Another
		// string sets none of them.
		item.weapon = slot == "weapon";
		item.helmet = slot == "helmet";
		item.armor = slot == "armor";
		item.sword = item.weapon;
		item.cap = item.helmet;
		item.lightArmor = item.armor;
		// Exactly one rarity flag is set for tiers 1 to 5. Any other tier sets none.
		item.common = tier == 1;
		item.uncommon = tier == 2;
		item.rare = tier == 3;
		item.epic = tier == 4;
		item.legendary = tier == 5;
		return go;
	}

	/// <summary>A start room shortcut to a floor, holding the shortcut to the boss before it.</summary>
	static GameObject FloorPortal(string name, int floor, int boss, float x, float y)
	{
		GameObject portal = At(Make(name, typeof(portalCollider)), x, y);
		Trigger<BoxCollider2D>(portal, 1);
		portalCollider shortcut = portal.GetComponent<portalCollider>();
		shortcut.startRoomShortcutPortal = true;
		shortcut.dungeonFloorPortalValue = floor;
		shortcut.stairBlock = Child(portal, "StairBlock", 0, 0);
		// The name glues the number onto "BossPortal00". Boss 2 gives BossPortal002, and boss 10
		// would give BossPortal0010.
		GameObject bossPortal = Child(portal, "BossPortal00" + boss, -2, 0, typeof(portalCollider));
		Trigger<BoxCollider2D>(bossPortal, 1);
		portalCollider bossShortcut = bossPortal.GetComponent<portalCollider>();
		bossShortcut.startRoomShortcutPortal = true;
		bossShortcut.bossPortal = true;
		bossShortcut.bossNumber = boss;
		bossShortcut.stairBlock = Child(bossPortal, "StairBlock", 0, 0);
		// Hiding the floor portal also hides its boss portal child.
		portal.SetActive(false);
		return portal;
	}

	static interactiveMenuItems Machine(string name, float x, float y)
	{
		// Every machine has a 1 by 1 trigger and an Animator, and is handed back as its
		// interactiveMenuItems.
		GameObject machine = At(Make(name, typeof(interactiveMenuItems), typeof(Animator)), x, y);
		Trigger<BoxCollider2D>(machine, 1);
		return machine.GetComponent<interactiveMenuItems>();
	}

	// ---- the multiplayer arena, loaded when the start is given its name ----

	/// <summary>The multiplayer player with the bars, shadow, shields, camera and touch rig it uses.</summary>
	static void Multiplayer()
	{
		// This scene makes neither Kept nor Common objects, only its own camera, touch rig, bars
		// and player.
		GameObject camera = Make("Main Camera", typeof(Camera), typeof(cameraShake));
		camera.tag = "MainCamera";
		Make("CF2-Rig");
		GameObject bars = Make("MultiplayerCanvas", typeof(Canvas));
		foreach (string bar in new[] { "Stamina", "Health" })
		{
			// Both bars have a maximum of 100. Each fill image is a sibling of its bar under the
			// canvas, not a child.
			Child(bars, bar + "Bar", 0, 0, typeof(Slider)).GetComponent<Slider>().maxValue = 100;
			Child(bars, bar + "Fill", 0, 0, typeof(Image));
		}
		GameObject go = Make("PlayerMP", typeof(PlayerMovement_MP), typeof(Animator), typeof(SpriteRenderer));
		go.tag = "Player";
		Child(go, "Shadow", 0, -0.4f, typeof(SpriteRenderer)).tag = "PlayerShadow";
		PlayerMovement_MP player = go.GetComponent<PlayerMovement_MP>();
		// The shaking camera is handed over as its GameObject.
		player.camShake = camera;
		player.canUseShield = true;
		player.shieldRegenTimer = 1;
		// The four shields are empty children half a unit out on each side.
		player.shield_L = Child(go, "Shield_L", -0.5f, 0);
		player.shield_R = Child(go, "Shield_R", 0.5f, 0);
		player.shield_U = Child(go, "Shield_U", 0, 0.5f);
		player.shield_D = Child(go, "Shield_D", 0, -0.5f);
	}
}
