using System;
using UnityEngine;
using UnityEngine.UI;

// The dungeon floors and the store. A floor: BoardCreator lays its rooms side by side from the
// GameManager at the origin (8 by 8 tiles, the player's spawn on the first room's bottom left
// tile), each room with an explosive barrel at its left door and two walls, and the nests on
// random tiles. Below the rooms a hall holds a row of pickups (y -2, three apart, beyond each
// other's coin pull) and a row of hazards (y -6, two apart), both from x 2 rightward, a ghost and
// a turret at its end. All five areas are the same floor: the code tells them apart by ScoreKeeper.level.
public static partial class Scenes
{
	// The creatures, the first five spawned by nests of the same name:
	// name, health, points, strength, stop range, attack range.
	static readonly (string name, int health, int points, int strength, float stop, float reach)[] creatures = {
		("Toothy", 30, 10, 8, 0.8f, 1.2f), ("SnakeHead", 25, 15, 6, 2.5f, 4), ("Slime", 40, 10, 5, 0.8f, 1.2f),
		("Diseased", 40, 20, 4, 2, 3), ("DevourerSeed", 30, 25, 10, 0.8f, 1.2f), ("Screamer", 40, 20, 10, 2, 3),
		("Zwarmbee", 10, 0, 0, 0.5f, 1) };

	static void Dungeon()
	{
		BoardCreator board = GameObject.Find("GameManager").GetComponent<BoardCreator>();
		board.room = Room();
		board.nests = new GameObject[5];
		for (int i = 0; i < board.nests.Length; i++) board.nests[i] = Nest(creatures[i].name);

		enemyCount count = Make("NestsRemaining", typeof(Text), typeof(enemyCount)).GetComponent<enemyCount>();
		count.exitLaser = Exit();
		Make("NestsRemainingOL", typeof(Text), typeof(enemyCount)).GetComponent<enemyCount>().isOutline = true;
		// The floor's left edge, for the exit to open away from it.
		GameObject edge = At(Make("OuterWall", typeof(BoxCollider2D)), -1.5f, 0);
		edge.tag = "OuterWall";
		edge.GetComponent<BoxCollider2D>().size = new Vector2(1, 20);
		// The rest of its edges, out past the hall and the most rooms this floor can have (ScoreKeeper adds the level to their count).
		OuterWalls(-30, board.roomWidth * (board.numRooms.m_Max + ScoreKeeper.level) + 30, -30, 30);
		// A ghost haunting the end of the hall: it wakes when the player comes within its reach,
		// then follows, and screams when its animation says so.
		GameObject ghost = At(Instantiate(Enemy("Screamer")), 25, -4);
		ghost.name = "Screamer";
		ghost.GetComponent<EnemyStuff>().canMove = false;

		// The pickups row.
		At(Instantiate(Pickup("Coin", false, false).gameObject), 2, -2).name = "Coin";
		At(Instantiate(Pickup("HealthPickup", true, false).gameObject), 5, -2).name = "HealthPickup";
		At(Instantiate(Pickup("DefencePickup", false, true).gameObject), 8, -2).name = "DefencePickup";
		At(Buff("AttackBuff", buff => { buff.attack = true; buff.buffValue = 5; }), 11, -2).name = "AttackBuff";
		At(Buff("SpeedBuff", buff => { buff.speed = true; buff.speedBuffValue = 0.2f; }), 14, -2).name = "SpeedBuff";
		At(Buff("DefRegenBuff", buff => { buff.defRegen = true; buff.speedBuffValue = 5; }), 17, -2).name = "DefRegenBuff";
		Trigger<BoxCollider2D>(At(Make("FullHealSpot", typeof(fullHealSpot)), 20, -2), 1);

		// The hazards row.
		GameObject floor = At(Make("DamageFloor", typeof(groundDamage)), 2, -6);
		floor.GetComponent<groundDamage>().attackStrength = 10;
		floor.GetComponent<groundDamage>().timeLimit = 1;
		Trigger<BoxCollider2D>(floor, 1);
		Trigger<BoxCollider2D>(At(Make("SlowFloor", typeof(speedSlow)), 4, -6), 1);
		At(Instantiate(BloodSplat()), 6, -6).name = "BloodSplat";
		Trigger<BoxCollider2D>(At(Make("IceSpray", typeof(iceSprayCollider)), 8, -6), 1);
		At(Instantiate(Crate()), 10, -6).name = "Crate";
		At(Instantiate(IceSpike()), 12, -6).name = "IceSpike";
		Make("IceSpikeSpawner", typeof(IceSpikeSpawner)).GetComponent<IceSpikeSpawner>().boss002iceSpike = IceSpike();
		// A turret past the hall's far end, firing at the player every 5 s; its shots fly 18 units.
		ProjectileShooter shooter = At(Make("Shooter"), 40, -6).AddComponent<ProjectileShooter>();
		shooter.shootTimer = 5;
		shooter.projectile = Projectile("ShooterShot", false);
		shooter.projectile.GetComponent<projectile>().damage = 5;

		// The player's drop into the floor: its animation's events (BeginRespawn, ImpactShake, EndRespawn) are sent by the host.
		Make("Respawn", typeof(respawnObject)).GetComponent<respawnObject>().camShake = GameObject.Find("Main Camera");
	}

	static GameObject Instantiate(GameObject prefab) { return UnityEngine.Object.Instantiate(prefab); }

	/// <summary>A blank effect that removes itself.</summary>
	static GameObject Effect(string name) { return Asset(name, typeof(destroyParticles)); }

	/// <summary>A thrown piece of a barrel or crate; drag brings it to rest, as the prefabs' linear drag does.</summary>
	static Rigidbody2D Piece(string name)
	{
		Rigidbody2D piece = Asset(name, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
		piece.drag = 5;
		return piece;
	}

	/// <summary>A creature's or nest's body part: food for devourers, brought to rest by drag.</summary>
	static Rigidbody2D BodyChunk(string name)
	{
		Rigidbody2D chunk = Chunk(name);
		chunk.drag = 5;
		return chunk;
	}

	// ---- the floor's parts ----

	static GameObject Room()
	{
		GameObject room = Asset("Room");
		explosive barrel = Child(room, "Barrel", 0, 3.5f, typeof(explosive), typeof(Animator), typeof(SpriteRenderer)).GetComponent<explosive>();
		Trigger<BoxCollider2D>(barrel.gameObject, 1);
		barrel.timer = 3;
		barrel.fuseEffect = Child(barrel.gameObject, "Fuse", 0, 0);
		barrel.fuseEffect.SetActive(false);
		barrel.hitDust = Effect("HitDust");
		barrel.chunk001 = Piece("BarrelPiece1"); barrel.chunk002 = Piece("BarrelPiece2"); barrel.chunk003 = Piece("BarrelPiece3");
		GameObject blast = Asset("Explosion", typeof(explosionVolume), typeof(Rigidbody2D), typeof(destroyParticles));
		blast.tag = "ExplosionVolume";
		blast.GetComponent<Rigidbody2D>().isKinematic = true;
		blast.GetComponent<explosionVolume>().attackStrength = 125;
		blast.GetComponent<explosionVolume>().breakParticles = Effect("BreakParticles");
		blast.GetComponent<destroyParticles>().timeLimit = 0.1f;
		// Reaches the whole room and the next room's barrel, so one blast sets off the floor.
		Trigger<CircleCollider2D>(blast, 7.6f);
		barrel.explosionVolume = blast;
		Child(room, "Wall", 3, 6, typeof(BoxCollider2D)).tag = "Wall";
		Child(room, "Wall", 5, 6, typeof(BoxCollider2D)).tag = "Wall";
		return room;
	}

	static GameObject Nest(string kind)
	{
		GameObject go = Asset("Nest", typeof(enemyNest), typeof(SpriteRenderer), typeof(Animator));
		go.tag = "EnemyNest";
		Trigger<BoxCollider2D>(go, 1);
		Child(go, "Cube_MM", 0, 0);
		enemyNest nest = go.GetComponent<enemyNest>();
		nest.toothyNest = kind == "Toothy";
		nest.snakeHeadNest = kind == "SnakeHead";
		nest.slimeNest = kind == "Slime";
		nest.diseasedNest = kind == "Diseased";
		nest.devourerNest = kind == "DevourerSeed";
		nest.points = 30;
		nest.health = 20;
		nest.distanceToSpawn = 5;
		nest.timeToSpawn = 1;
		nest.timeLimit = 3;
		nest.maxSpawn = 3;
		nest.baseColor = Color.white;
		nest.spawnedEnemy = Enemy(kind);
		nest.itemDrops = new[] { Pickup("Coin", false, false) };
		nest.slashEffect = Effect("Slash");
		nest.bloodSpray = Effect("BloodSpray");
		nest.slimeSpray = Effect("SlimeSpray");
		nest.headChunk = BodyChunk("HeadChunk"); nest.armChunk = BodyChunk("ArmChunk"); nest.legChunk = BodyChunk("LegChunk");
		return go;
	}

	/// <summary>A creature prefab of the table above, with its attack: a melee volume, a shot, or a blast
	/// that its animation event makes.</summary>
	public static GameObject Enemy(string kind)
	{
		var stats = Array.Find(creatures, c => c.name == kind);
		GameObject go = Asset(kind, typeof(EnemyStuff), typeof(AILerp), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer));
		go.tag = "Enemy";
		Trigger<BoxCollider2D>(go, 0.8f);
		go.GetComponent<AILerp>().speed = 2;
		EnemyStuff enemy = go.GetComponent<EnemyStuff>();
		enemy.health = stats.health;
		enemy.points = stats.points;
		enemy.enemyStrength = stats.strength;
		enemy.stopRange = stats.stop;
		enemy.shootRange = stats.reach;
		enemy.shootTimer = 1.5f;
		enemy.baseColor = Color.white;
		enemy.slashEffect = Effect("Slash");
		enemy.bloodSpray = Effect("BloodSpray");
		enemy.bloodSplat = BloodSplat();
		enemy.icecube = Child(go, "IceCube", 0, 0);
		enemy.icecube.SetActive(false);
		enemy.doesDrop = true;
		enemy.amountDroppedCount = 1;
		enemy.drops = new[] { Pickup("Coin", false, false), Pickup("HealthPickup", true, false), Pickup("DefencePickup", false, true) };
		enemy.headChunk = BodyChunk("HeadChunk"); enemy.armChunk = BodyChunk("ArmChunk"); enemy.legChunk = BodyChunk("LegChunk");
		enemy.toothy = kind == "Toothy";
		enemy.snakeHead = kind == "SnakeHead";
		enemy.slime = kind == "Slime";
		enemy.diseased = kind == "Diseased";
		enemy.devourerSeed = kind == "DevourerSeed";
		enemy.screamer = enemy.ghost = kind == "Screamer";
		enemy.zwarmbee = kind == "Zwarmbee";
		enemy.ranged = kind == "SnakeHead";
		if (kind == "Toothy" || kind == "Slime" || kind == "DevourerSeed")
		{
			GameObject bite = Child(go, "AttackVolume", 0, 0, typeof(enemyAttackVolume));
			Trigger<BoxCollider2D>(bite, 1.4f);
			bite.GetComponent<enemyAttackVolume>().freezeAttack = kind == "Slime";
		}
		if (kind == "SnakeHead") enemy.projectile = Projectile("EnemyShot", false);
		if (kind == "Screamer") enemy.projectile = Blast("GhostScream", 2, stats.strength, volume => volume.AOEBlast = true, typeof(enemyAOEBlast));
		if (kind == "Diseased") enemy.projectile = Blast("DiseaseCloud", 2.5f, stats.strength, volume => volume.AOEDOT = true);
		if (kind == "Zwarmbee") enemy.projectile = Blast("ZwarmbeeBlast", 1.5f, 0, volume => volume.zwarmbeeAOEBlast = true);
		if (kind == "DevourerSeed")
		{
			GameObject mouth = Child(go, "DevourRadius", 0, 0, typeof(devourRadius));
			mouth.GetComponent<devourRadius>().devourer = enemy;
			Trigger<CircleCollider2D>(mouth, 1.5f);
			enemy.devourerBladeSpinner = Child(go, "BladeSpinner", 0, 0);
			enemy.devourerBladeSpinner.SetActive(false);
		}
		return go;
	}

	/// <summary>An enemy's area attack: a short-lived volume with a body, so it meets walls too.</summary>
	static GameObject Blast(string name, float radius, int strength, Action<enemyAttackVolume> kind, params Type[] more)
	{
		GameObject go = Asset(name, typeof(enemyAttackVolume), typeof(Rigidbody2D), typeof(destroyParticles));
		foreach (Type part in more) go.AddComponent(part);
		go.GetComponent<Rigidbody2D>().isKinematic = true;
		go.GetComponent<destroyParticles>().timeLimit = 0.5f;
		go.GetComponent<enemyAttackVolume>().attackStrength = strength;
		kind(go.GetComponent<enemyAttackVolume>());
		if (go.GetComponent<enemyAOEBlast>() != null) go.GetComponent<enemyAOEBlast>().breakParticles = Effect("BreakParticles");
		Trigger<CircleCollider2D>(go, radius);
		return go;
	}

	static GameObject BloodSplat()
	{
		GameObject splat = Asset("BloodSplat", typeof(groundBloodSplat));
		Trigger<BoxCollider2D>(splat, 1);
		return splat;
	}

	static Rigidbody2D Pickup(string name, bool health, bool defence)
	{
		GameObject go = Asset(name, typeof(coinPickup), typeof(Rigidbody2D));
		go.GetComponent<Rigidbody2D>().drag = 5;
		Trigger<CircleCollider2D>(go, 0.3f);
		coinPickup pickup = go.GetComponent<coinPickup>();
		pickup.coinValue = 25;
		pickup.timeLimit = 0.5f;
		pickup.healthPickup = health;
		pickup.defHealthPickup = defence;
		return go.GetComponent<Rigidbody2D>();
	}

	/// <summary>A passive buff: its trigger off until its time has passed.</summary>
	static GameObject Buff(string name, Action<passiveBuffPickup> kind)
	{
		GameObject go = Make(name, typeof(passiveBuffPickup));
		Trigger<BoxCollider2D>(go, 0.8f).enabled = false;
		go.GetComponent<passiveBuffPickup>().timeLimit = 1;
		kind(go.GetComponent<passiveBuffPickup>());
		return go;
	}

	static GameObject Crate()
	{
		GameObject go = Asset("Crate", typeof(breakableObject));
		Trigger<BoxCollider2D>(go, 0.8f);
		breakableObject crate = go.GetComponent<breakableObject>();
		crate.dropsItems = crate.multipleItems = true;
		crate.amountDroppedCount = 3;
		crate.itemPickup = new[] { Pickup("Coin", false, false) };
		crate.dust = Effect("Dust");
		crate.chunk001 = Piece("CratePiece1"); crate.chunk002 = Piece("CratePiece2"); crate.chunk003 = Piece("CratePiece3");
		return go;
	}

	/// <summary>An ice spike: its strike and aura come from its animation's events.</summary>
	public static GameObject IceSpike()
	{
		GameObject go = Asset("IceSpike", typeof(iceSpike), typeof(BoxCollider2D));
		go.tag = "IceSpike";
		Trigger<BoxCollider2D>(go, 1);
		iceSpike spike = go.GetComponent<iceSpike>();
		spike.attackStrength = 5;
		spike.iceBox = go.GetComponent<BoxCollider2D>();
		spike.iceAura = Child(go, "IceAura", 0, 0);
		return go;
	}

	/// <summary>The floor's exit, summoned by NestsRemaining: a portal that blasts the walls around it.</summary>
	static GameObject Exit()
	{
		GameObject exit = Asset("Exit", typeof(portalCollider), typeof(PortalController));
		exit.tag = "Exit";
		Trigger<BoxCollider2D>(exit, 1);
		PortalController portal = exit.GetComponent<PortalController>();
		portal.levelEndPortal = Child(exit, "PortalGlow", 0, 0);
		portal.doesExplode = true;
		portal.explosionVolume = Child(exit, "ExitExplosion", 0, 0, typeof(explosionVolume), typeof(Rigidbody2D), typeof(destroyParticles));
		portal.explosionVolume.GetComponent<explosionVolume>().exitExplosion = true;
		portal.explosionVolume.GetComponent<explosionVolume>().attackStrength = 50;
		portal.explosionVolume.GetComponent<explosionVolume>().breakParticles = Effect("BreakParticles");
		portal.explosionVolume.GetComponent<Rigidbody2D>().isKinematic = true;
		portal.explosionVolume.GetComponent<destroyParticles>().timeLimit = 0.2f;
		Trigger<CircleCollider2D>(portal.explosionVolume, 2);
		portal.explosionVolume.SetActive(false);
		// The way out kills what it touches once the player has escaped.
		Trigger<CircleCollider2D>(Child(exit, "Escape", 0, 0, typeof(escapeCollision)), 1);
		return exit;
	}

	// ---- the store ----

	static void Store()
	{
		storeItemGeneration store = Make("StoreItems", typeof(storeItemGeneration)).GetComponent<storeItemGeneration>();
		store.item001 = Child(store.gameObject, "Slot1", -3, 2);
		store.item002 = Child(store.gameObject, "Slot2", -1, 2);
		store.item003 = Child(store.gameObject, "Slot3", 1, 2);
		store.item004 = Child(store.gameObject, "Slot4", 3, 2);
		store.itemsToSpawn = new[] {
			ShopItem(Asset("Sword"), item => { item.weapon = item.sword = true; }),
			ShopItem(Asset("Cap"), item => { item.helmet = item.cap = true; }),
			ShopItem(Asset("LightArmor"), item => { item.armor = item.lightArmor = true; }),
			Accessory("BloodRelic", "Blood Relic", "Kills heal", item => item.bloodRelic = true),
			Accessory("FlamestepRelic", "Flamestep Relic", "Steps burn foes", item => item.flamestepRelic = true),
			Accessory("HerosSock", "Hero's Sock", "No harm from the floor", item => item.herosSock = true),
			Accessory("SoulLauncher", "Soul Launcher", "Seeking souls fly at foes", item => item.soulLauncher = true),
			Accessory("DevilsOrb", "Devil's Orb", "An orb circles and hits foes", item => item.devilsOrb = true),
			Accessory("BlueBotsEye", "Blue Bot's Eye", "Shoots foes in range", item => item.blueBotsEye = true),
			Accessory("LegendsShield", "Legend's Shield", "A shield circles and stops shots", item => item.legendsShield = true),
			Accessory("MagicMagnet", "Magic Magnet", "Coins come from twice as far", item => item.magicMagnet = true),
			Accessory("GoofyClover", "Goofy Clover", "More critical hits", item => item.goofyClover = true) };
		GameObject exit = At(Make("StoreExit", typeof(loadDungeon)), 0, 5);
		exit.tag = "Exit";
		At(Make("ExitPointer", typeof(LookAt_2D)), 0, 3.5f);
		OuterWalls(-25, 25, -25, 25);

		// The permanent upgrades, for sale at their set price and what was bought before.
		Upgrade("HealthUpgrade", -4, item => { item.bonusHealth = true; item.health = 10; item.itemType = "Health Upgrade"; item.accessoryEffects = "+10 MAX HP, kept"; });
		Upgrade("AttackUpgrade", -2, item => { item.bonusAttack = true; item.attack = 5; item.itemType = "Attack Upgrade"; item.accessoryEffects = "+5 ATK, kept"; });
		Upgrade("DefenceUpgrade", 0, item => { item.bonusDefense = true; item.defense = 10; item.itemType = "Defence Upgrade"; item.accessoryEffects = "+10 DEF, kept"; });
		GameObject move = Upgrade("MoveUpgrade", 2, item => { item.bonusMove = true; item.moveSpeed = 0.05f; item.itemType = "Move Upgrade"; item.accessoryEffects = "+0.05 MV, kept"; });
		Upgrade("FullHeal", 4, item => { item.fullHeal = true; item.price = 0; item.itemType = "Full Heal"; item.accessoryEffects = "Full heal"; });
		Make("MoveUpgradeCheck", typeof(maxMoveSpeedCheck)).GetComponent<maxMoveSpeedCheck>().moveUpgrade = move;

		Trigger<BoxCollider2D>(exit, 1);
		exit.GetComponent<loadDungeon>().storeExit = true;
	}

	/// <summary>A common item, given its slot; shopItem and a still body come from the store.</summary>
	static GameObject ShopItem(GameObject go, Action<itemGenerator> kind)
	{
		foreach (Type part in new[] { typeof(itemGenerator), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer) }) go.AddComponent(part);
		Trigger<BoxCollider2D>(go, 0.8f);
		itemGenerator item = go.GetComponent<itemGenerator>();
		item.common = true;
		kind(item);
		return go;
	}

	/// <summary>A relic, small equipment or passive for the accessory slot: its name and what it does on the item panel.</summary>
	static GameObject Accessory(string name, string type, string effects, Action<itemGenerator> kind)
	{
		return ShopItem(Asset(name), item => { item.accessory = true; item.itemType = type; item.accessoryEffects = effects; kind(item); });
	}

	static GameObject Upgrade(string name, float x, Action<itemGenerator> kind)
	{
		GameObject go = At(ShopItem(Make(name), item => { item.accessory = item.bonusUpgrade = item.shopItem = true; item.price = 50; }), x, -2);
		go.GetComponent<Rigidbody2D>().isKinematic = true;
		kind(go.GetComponent<itemGenerator>());
		return go;
	}
}
