using UnityEngine;
using UnityEngine.UI;

// The boss levels and the end of the beta. A fight (BossLevel001-003, BossLevel004_Arena) has the
// boss's camera, its health bar, BossBody (BossStuff of that level with its weak spot and attack
// parts) above the spawn point, the boss power it drops and the exit that leads on by the level
// (into the next floor, or to BetaThankYou in a beta run). BossLevel004 is the way in to the last
// fight: a gate and the mouth portal. Animation events (DropItem, ShockwaveAttackRespawn,
// SummonIceSpike, SeekingShot, a turret's Shoot, a spawn point's ZwarmSpawn...) are sent by the host.
public static partial class Scenes
{
	// Per boss level 1-4: base health and strength (BossStuff scales both to the player), the
	// shockwave / first-wave timer, the attack / mouth-shot timer and the wave timer.
	static readonly int[] bossHealth = { 100, 500, 300, 1000 };
	static readonly int[] bossStrength = { 10, 20, 20, 30 };
	static readonly float[] boss001Limit = { 10, 0, 0, 5 };
	static readonly float[] boss002Limit = { 0, 3, 0, 6 };
	static readonly float[] boss004Limit = { 0, 0, 0, 4 };
	// Boss 3's turrets, in pairs on the walls; boss 4's turrets and zwarmbee spawn points (local to the boss).
	static readonly Vector2[] boss003Turrets = { new Vector2(-4, 2), new Vector2(-4, 3), new Vector2(4, 2), new Vector2(4, 3),
		new Vector2(-4, -2), new Vector2(-4, -3), new Vector2(4, -2), new Vector2(4, -3) };
	static readonly Vector2[] boss004Turrets = { new Vector2(-4, -2), new Vector2(4, -2), new Vector2(-4, -6), new Vector2(4, -6) };
	static readonly Vector2[] boss004Spawns = { new Vector2(-1.5f, -1), new Vector2(1.5f, -1), new Vector2(0, -2) };

	static void Boss(string name)
	{
		BoardCreator board = Common();
		// Out of reach of the boss's shots, which fly 18 units.
		OuterWalls(-25, 25, -25, 25);
		if (name == "BossLevel004")
		{
			board.finalEntrance = true;
			Trigger<BoxCollider2D>(At(Make("FinalBossGate", typeof(finalBossGate), typeof(Animator)), 0, 3), 2);
			Trigger<BoxCollider2D>(At(Make("MouthPortal", typeof(boss004MouthPortal)), 0, 6), 1);
			return;
		}
		board.bossRoom = true;
		Fight(name == "BossLevel004_Arena" ? 4 : name[name.Length - 1] - '0');
	}

	static void Fight(int level)
	{
		GameObject cam = Make("BossCamera", typeof(Camera), typeof(cameraShake), typeof(PixelCamera));
		cam.tag = "BossCamera";
		Child(Make("Boss_UI", typeof(Canvas)), "BossHPBar", 0, 0, typeof(Slider));

		GameObject body = At(Make("BossBody", typeof(BossStuff), typeof(Animator), typeof(SpriteRenderer)), 0, 5);
		BossStuff boss = body.GetComponent<BossStuff>();
		boss.bossLevel = level;
		boss.health = bossHealth[level - 1];
		boss.strength = bossStrength[level - 1];
		boss.boss001TimeLimit = boss001Limit[level - 1];
		boss.boss002TimeLimit = boss002Limit[level - 1];
		boss.boss004TimeLimit = boss004Limit[level - 1];
		boss.canSpawn = true;
		boss.box001 = body.AddComponent<BoxCollider2D>();
		boss.box002 = body.AddComponent<BoxCollider2D>();

		GameObject slash = Asset("SlashEffect", typeof(destroyParticles)), spray = Asset("BloodSpray", typeof(destroyParticles));
		GameObject splat = Asset("BloodSplat", typeof(groundBloodSplat));
		Trigger<CircleCollider2D>(splat, 0.4f);

		GameObject spot = Child(body, level == 3 ? "Heart" : "WeakSpot", 0, -1, typeof(BossWeakspot));
		spot.tag = "Boss";
		Trigger<BoxCollider2D>(spot, 1);
		BossWeakspot weak = spot.GetComponent<BossWeakspot>();
		weak.camShake = cam;
		weak.baseColor = Color.white;
		weak.slashEffect = slash; weak.bloodSpray = spray; weak.bloodSplat = splat;
		boss.weakSpot = spot;

		if (level == 1)
		{
			boss.rangeSpotL = BossShooter(body, "RangeSpotL", -3, 0);
			boss.rangeSpotR = BossShooter(body, "RangeSpotR", 3, 0);
			for (int i = 0; i < 2; i++)
			{
				GameObject spinner = Child(body, "Spinner" + (i + 1), i == 0 ? 2 : -2, 0, typeof(bossSpinner), typeof(SpriteRenderer));
				spinner.tag = "Boss";
				Trigger<CircleCollider2D>(spinner, 0.5f);
				bossSpinner spin = spinner.GetComponent<bossSpinner>();
				spin.bossBody = body; spin.camShake = cam; spin.baseColor = Color.white;
				spin.slashEffect = slash; spin.bloodSpray = spray; spin.bloodSplat = splat;
				spin.health = 20;
				spin.spinDirection = Vector3.forward;
			}
			boss.AOESlam = Asset("AOESlam", typeof(enemyAttackVolume), typeof(destroyParticles));
			boss.AOESlam.tag = "EnemyAttackVolume";
			boss.AOESlam.GetComponent<enemyAttackVolume>().attackStrength = 30;
			boss.AOESlam.GetComponent<destroyParticles>().timeLimit = 0.5f;
			Trigger<CircleCollider2D>(boss.AOESlam, 3);
		}
		if (level == 2)
		{
			boss.spikeSpawnArea = Child(body, "SpikeSpawnArea", 0, -5, typeof(IceSpikeSpawner));
			boss.spikeSpawnArea.GetComponent<IceSpikeSpawner>().boss002iceSpike = IceSpike();
			foreach (float x in new[] { -2f, 2f })
				Trigger<BoxCollider2D>(BossPart(body, x < 0 ? "TentacleL" : "TentacleR", x, -1.5f, typeof(bossMeleeAttack)), 1.5f).GetComponent<bossMeleeAttack>().attackStrength = 10;
			Trigger<BoxCollider2D>(BossPart(body, "IceSpray", 0, -3, typeof(iceSprayCollider)), 1);
			GameObject radial = BossPart(body, "RadialShooter", 0, 0, typeof(radialShooterBoss002), typeof(spin));
			radial.GetComponent<spin>().speed = 90;
			radial.GetComponent<radialShooterBoss002>().shootTimer = 15;
			radial.GetComponent<radialShooterBoss002>().projectile = Projectile("IceShot", false);
		}
		if (level == 3)
		{
			weak.boss003Heart = true;
			weak.heartExplosion = Asset("HeartExplosion", typeof(destroyParticles));
			Child(body, "HeartJunk", 0, -1, typeof(SpriteRenderer));
			radialShooter turret = BossPart(body, "BossTurret", 0, 0, typeof(radialShooter)).GetComponent<radialShooter>();
			turret.bossTurret = true;
			turret.shootTimer = 30;
			turret.speed = 1800;
			turret.spinDirection = Vector3.forward;
			turret.strength = 20;
			turret.projectile = Projectile("HeartShot", false);
			for (int i = 0; i < boss003Turrets.Length; i++)
			{
				GameObject wallTurret = At(Make("Turret" + (i + 1), typeof(EnemyStuff), typeof(SpriteRenderer), typeof(Animator), typeof(AILerp), typeof(Rigidbody2D)), boss003Turrets[i].x, boss003Turrets[i].y);
				wallTurret.tag = "Enemy";
				wallTurret.GetComponent<Rigidbody2D>().mass = 10000;	// fixed to the wall: knockback hardly moves it
				Trigger<BoxCollider2D>(wallTurret, 1);
				EnemyStuff enemy = wallTurret.GetComponent<EnemyStuff>();
				enemy.boss003Turret = true;
				enemy.health = 10;
				enemy.baseColor = Color.white;
				enemy.slashEffect = slash; enemy.bloodSpray = spray; enemy.bloodSplat = splat;
				enemy.icecube = Child(wallTurret, "IceCube", 0, 0);
				enemy.icecube.SetActive(false);
			}
		}
		if (level == 4)
		{
			boss.mouthShotPoint = Child(body, "MouthShotPoint", 0, -1.5f).transform;
			boss.seekingShot = Asset("SeekingShot", typeof(boss004SeekingShot), typeof(Rigidbody2D));
			Trigger<CircleCollider2D>(boss.seekingShot, 0.2f);
			boss004SeekingShot shot = boss.seekingShot.GetComponent<boss004SeekingShot>();
			shot.speed = 3; shot.rotatingSpeed = 200; shot.destroyTimeLimit = 5; shot.damage = 40;
			for (int i = 0; i < boss004Turrets.Length; i++)
			{
				GameObject turret = Child(body, "Turret" + (i + 1), boss004Turrets[i].x, boss004Turrets[i].y, typeof(Animator), typeof(boss004Turret_animEvent));
				turret.tag = "Boss004Turret";
				turret.GetComponent<boss004Turret_animEvent>().shootPoint = BossShooter(turret, "ShootPoint", 0, 0);
				turret.GetComponent<boss004Turret_animEvent>().shootPoint.GetComponent<bossRangedShooter>().boss004Turret = true;
			}
			GameObject bee = Enemy("Zwarmbee");
			boss.boss004SpawnPoints = new GameObject[boss004Spawns.Length];
			for (int i = 0; i < boss004Spawns.Length; i++)
			{
				GameObject point = Child(body, "ZwarmSpawn" + (i + 1), boss004Spawns[i].x, boss004Spawns[i].y, typeof(boss004SpawnPoint), typeof(Animator));
				boss004SpawnPoint spawn = point.GetComponent<boss004SpawnPoint>();
				spawn.anim = point.GetComponent<Animator>();
				spawn.zwarmbee = bee;
				spawn.spawnSpray = spray;
				boss.boss004SpawnPoints[i] = point;
			}
		}

		// The boss power it drops and the exit, both shown by DropItem.
		GameObject drop = At(Make("BossDrop", typeof(itemGenerator), typeof(Animator), typeof(SpriteRenderer)), 2, 1);
		Trigger<BoxCollider2D>(drop, 0.8f);
		itemGenerator power = drop.GetComponent<itemGenerator>();
		power.accessory = power.bossPower = power.legendary = true;
		power.boss001Ability = level == 1; power.boss002Ability = level == 2;
		power.boss003Ability = level == 3; power.boss004Ability = level == 4;
		power.itemType = new[] { "Slam Power", "Frost Power", "Heart Power", "Mouth Power" }[level - 1];
		drop.SetActive(false);
		boss.itemDrop = drop;

		GameObject keeper = GameObject.Find("ScoreKeeper");
		bool beta = keeper != null && keeper.GetComponent<ScoreKeeper>().isBeta;
		boss.bossExit = At(Make("BossExit", typeof(loadDungeon)), 0, -3);
		Trigger<BoxCollider2D>(boss.bossExit, 1);
		boss.bossExit.GetComponent<loadDungeon>().storeExit = !beta;
		boss.bossExit.GetComponent<loadDungeon>().betaExit = beta;
		boss.bossExit.SetActive(false);
	}

	/// <summary>An attack part of the boss, tagged so that the boss's death removes it.</summary>
	static GameObject BossPart(GameObject body, string name, float x, float y, params System.Type[] parts)
	{
		GameObject go = Child(body, name, x, y, parts);
		go.tag = "EnemyAttackVolume";
		return go;
	}

	/// <summary>A boss gun at the boss's strength: shoots at the player in range, every 3 s.</summary>
	static GameObject BossShooter(GameObject parent, string name, float x, float y)
	{
		GameObject go = BossPart(parent, name, x, y, typeof(bossRangedShooter));
		bossRangedShooter gun = go.GetComponent<bossRangedShooter>();
		gun.shootTimer = 10;
		gun.shootRange = 5;
		gun.projectile = Projectile("BossShot", false);
		return go;
	}

	static void BetaThankYou()
	{
		Make("BetaOver", typeof(betaOver));
	}
}
