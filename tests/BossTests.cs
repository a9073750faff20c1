/*
 * Drives the example's boss levels through the World and Engine helpers. The static
 * ScoreKeeper.level is set before each load, so the floor and the exit it leads to follow it.
 * Frames or timed runs advance the game, and blows arrive as EnemyHit messages. Results are read
 * from the boss's public fields, its Animator bools, the saved BossesKilled count, the music
 * source and the loaded level name. Guard adds health and defence, so a blow counts the same
 * whichever of the two absorbs it.
 */
using UnityEngine;
using Xunit;

// Bosses 1-4 and the beta run, through the example's boss levels. Animation events
// (DropItem, ShockwaveAttackRespawn, SummonIceSpike, TurretKilled, ZwarmSpawn, Shoot, SeekingShot...)
// are sent as the host sends them.
public class BossTests
{
	/// <summary>
	/// Looked up by name on each use, so it reads whichever ScoreKeeper exists now and throws once
	/// none is left.
	/// </summary>
	static ScoreKeeper Keeper { get { return GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>(); } }
	static AudioSource Music { get { return GameObject.Find("SoundManager").GetComponent<Completed.SoundManager>().musicSource; } }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static int Guard(PlayerMovement player) { return player.health + player.currentDefense; }

	/// <summary>A boss level at its floor, loaded as its portal loads it, and the frame that starts it.</summary>
	static BossStuff Enter(string scene, int level)
	{
		ScoreKeeper.level = level;
		World.Load(scene);
		// The boss raises its health and strength from the player's stats on this first frame, so
		// callers get its final numbers.
		Engine.Frame();
		return Find("BossBody").GetComponent<BossStuff>();
	}

	/// <summary>A blow as the attack volumes deal it.</summary>
	static void Hit(GameObject target, int damage)
	{
		target.SendMessage("EnemyHit", damage);
		Engine.Frame();
	}

	/// <summary>The player cleared the floor it stands on and takes the exit that appeared.</summary>
	static void TakeFloorExit()
	{
		Engine.Frame();
		// 100000 is far above any nest's health, so every nest dies, and 0.3 s lets them go and
		// the exit appear.
		foreach (GameObject nest in GameObject.FindGameObjectsWithTag("EnemyNest")) nest.SendMessage("EnemyHit", 100000);
		Engine.Run(0.3f);
		Vector3 exit = GameObject.FindGameObjectWithTag("Exit").transform.position;
		World.Walk(exit.x, exit.y);
		Engine.Run(1.4f);
	}

	// ---- bosses ----

	[Fact]
	public void BossOneFallsToBlowsOnItsWeakSpotRecordsTheKillDropsItsPowerAndItsExitLeadsToTheNextFloor()
	{
		PlayerMovement player = World.StartRoom();
		player.weaponAttack = 90;
		BossStuff boss = Enter("BossLevel001", 9);
		Assert.Equal("Boss001Music", Music.clip.name);
		World.Walk(0, 2.8f);
		// A tenth of a second of up input turns the player to face the boss before the swings.
		Engine.SetAxis("Vertical", 1);
		Engine.Run(0.1f);
		Engine.SetAxis("Vertical", 0);
		// At most 20 swings, a quarter second apart, are tried, and the loop stops as soon as the
		// boss is down.
		for (int i = 0; i < 20 && boss.health > 0; i++)
		{
			Engine.Press("Attack");
			Engine.Run(0.25f);
		}
		Assert.Equal(0, boss.health);
		Assert.Equal(0, boss.bossHPBar.value);
		Assert.True(boss.anim.GetBool("bossDeath"));
		Assert.Equal(1, PlayerPrefs.GetInt("BossesKilled"));
		Assert.False(player.isDead);

		// The death animation's event removes the boss bar and shows the item at (2, 1) and the
		// exit below.
		boss.gameObject.SendMessage("DropItem");
		Assert.Null(Find("Boss_UI"));
		World.Walk(2, 1);
		string name = Find("ItemName").GetComponent<UnityEngine.UI.Text>().text;
		Assert.Contains(" Slam Power of ", name);
		Assert.DoesNotContain("  ", name);
		Engine.Press("Action");
		Engine.Frame();
		Assert.True(player.boss001Ability.activeSelf);
		World.Walk(0, -3);
		Engine.Run(1.4f);
		Assert.Equal("Dungeon 2", Application.loadedLevelName);
		// Level 9's boss exit enters Dungeon 2 and moves the floor on to 10.
		Assert.Equal(10, ScoreKeeper.level);
		Assert.Equal(0, Engine.Errors);
	}

	[Theory]
	[InlineData("BossLevel001", 9, 7, 6)]
	[InlineData("BossLevel002", 18, 50, 5)]
	[InlineData("BossLevel003", 27, 25, 5)]
	[InlineData("BossLevel004_Arena", 36, 75, 5)]
	public void EachBossScalesItsHealthToThePlayersAttackItsStrengthToTheirMaxHealthAndFillsItsBar(string scene, int level, int perAttack, int healthPerStrength)
	{
		PlayerMovement player = World.StartRoom();
		player.weaponAttack = 20;
		player.weaponHealth = 50;
		ScoreKeeper.level = level;
		World.Load(scene);
		BossStuff boss = Find("BossBody").GetComponent<BossStuff>();
		// Read before the first frame, so these are the prefab's base values.
		int health = boss.health, strength = boss.strength;
		Engine.Frame();
		Assert.Equal(health + player.totalAttack * perAttack, boss.totalHealth);
		Assert.Equal(boss.totalHealth, boss.health);
		// Worked for boss two (50 and 5): with totalAttack 30 and totalMaxHealth 150, health would
		// gain 30 * 50 = 1500 and strength 150 / 5 = 30, and integer division drops any fraction.
		Assert.Equal(strength + player.totalMaxHealth / healthPerStrength, boss.strength);
		Assert.Equal(boss.totalHealth, boss.bossHPBar.maxValue);
		Assert.Equal(boss.totalHealth, boss.bossHPBar.value);
	}

	[Theory]
	[InlineData(0, 20)]		// no roll of 1-99 is at or below 0: a plain blow
	[InlineData(99, 30)]	// every roll is: half again
	public void BlowsOnTheWeakSpotTakeTheBossDownByTheRollAndTheBarFollowsToZero(int criticalChance, int loss)
	{
		PlayerMovement player = World.StartRoom();
		player.criticalHitChance = criticalChance;
		BossStuff boss = Enter("BossLevel001", 9);
		int health = boss.health;
		Hit(boss.weakSpot, 20);
		Assert.Equal(health - loss, boss.health);
		Assert.Equal(boss.health, boss.bossHPBar.value);
		// A blow of the full starting health leaves 0, not a negative value, and the bar follows.
		Hit(boss.weakSpot, health);
		Assert.Equal(0, boss.health);
		Assert.Equal(0, boss.bossHPBar.value);
	}

	[Theory]
	[InlineData(0, false, 2)]
	[InlineData(3, false, 3)]
	[InlineData(0, true, 0)]
	public void DeathRecordsTheHighestBossBeatenOutsideTheBetaAndTakesAwayTheBossesAttacks(int killed, bool beta, int record)
	{
		World.StartRoom();
		PlayerPrefs.SetInt("BossesKilled", killed);
		Keeper.isBeta = beta;
		BossStuff boss = Enter("BossLevel002", 18);
		Hit(boss.weakSpot, 100000);
		Engine.Run(0.5f);
		// In the rows, from 0 the record rises to boss two's 2, a saved 3 is higher and stays, and
		// in the beta nothing is written.
		Assert.Equal(record, PlayerPrefs.GetInt("BossesKilled"));
		Assert.True(boss.anim.GetBool("bossDeath"));
		Assert.False(boss.box001.enabled || boss.box002.enabled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyAttackVolume"));
		Assert.Null(Find("RadialShooter"));
		// Death takes away the colliders, attack volumes and radial shooter at once, while the
		// item and exit wait for DropItem.
		Assert.False(boss.itemDrop.activeSelf || boss.bossExit.activeSelf);
		boss.gameObject.SendMessage("DropItem");
		Assert.True(boss.itemDrop.activeSelf && boss.bossExit.activeSelf);
	}

	[Fact]
	public void BossOneChargesOnItsTimerTheSlamBringsBackItsWeakSpotAndSpinnersAndItsGunsAndSpinnersHitAtItsStrength()
	{
		PlayerMovement player = World.StartRoom();
		BossStuff boss = Enter("BossLevel001", 9);
		bossSpinner spinner = Find("Spinner1").GetComponent<bossSpinner>();
		// Spinner health is 20 + 4 * totalAttack, and its touch uses the boss's strength.
		Assert.Equal(20 + 4 * player.totalAttack, spinner.finalHealth);
		Assert.Equal(boss.strength, spinner.damage);
		int guard = Guard(player);
		World.Walk(spinner.transform.position.x, spinner.transform.position.y);
		Assert.Equal(guard - boss.strength, Guard(player));
		World.Walk(0, 0);
		Hit(spinner.gameObject, 100000);
		Engine.Frame();
		Assert.True(spinner.deadSpinner);
		Assert.False(spinner.GetComponent<CircleCollider2D>().enabled);

		// Runs to 0.1 s before the charge timer ends: with a limit of 10 and 3 s already counted
		// it runs 6.9 s, and the 0.2 s after crosses the limit.
		Engine.Run(boss.boss001TimeLimit - boss.boss001Timer - 0.1f);
		Assert.True(boss.weakSpot.activeSelf);
		Engine.Run(0.2f);
		Assert.True(boss.isChargingUp && boss.anim.GetBool("bossChargeUp"));
		Assert.False(boss.weakSpot.activeSelf || boss.rangeSpotL.activeSelf || boss.rangeSpotR.activeSelf);
		// After 2 s the charge is over and the guns are up, but the weak spot stays hidden until
		// the slam's event.
		Engine.Run(2);
		Assert.False(boss.isChargingUp);
		Assert.True(boss.rangeSpotL.activeSelf && boss.rangeSpotR.activeSelf);
		Assert.False(boss.weakSpot.activeSelf);
		// That event also revives the dead spinner at full health and leaves an AOESlam clone.
		boss.gameObject.SendMessage("ShockwaveAttackRespawn");
		Assert.True(boss.weakSpot.activeSelf);
		Assert.False(spinner.deadSpinner);
		Assert.Equal(spinner.finalHealth, spinner.health);
		Assert.NotNull(Find("AOESlam(Clone)"));

		// Within reach of the right gun, its shot comes at the boss's strength.
		World.Walk(2, 1.5f);
		Assert.Equal(boss.strength, Find("BossShot(Clone)").GetComponent<projectile>().damage);
	}

	[Fact]
	public void BossTwoAttacksOnItsTimerHidingItsWeakSpotUntilTheAttackEndsAndItsPartsScaleToThePlayer()
	{
		PlayerMovement player = World.StartRoom();
		BossStuff boss = Enter("BossLevel002", 18);
		// Tentacle blows are 10 + totalMaxHealth / 4 in integer division, and the ice spikes below
		// use 5 + totalMaxHealth / 4.
		Assert.Equal(10 + player.totalMaxHealth / 4, Find("TentacleL").GetComponent<bossMeleeAttack>().attackStrength);
		Assert.Equal(boss.strength, Find("RadialShooter").GetComponent<radialShooterBoss002>().bossStrength);
		// The attack starts within the 0.3 s around the timer's limit: not by limit - 0.2, but by
		// limit + 0.1.
		Engine.Run(boss.boss002TimeLimit - 0.2f);
		Assert.False(boss.isAttacking);
		Engine.Run(0.3f);
		Assert.True(boss.isAttacking);
		Assert.False(boss.weakSpot.activeSelf);
		// Exactly one of the four attack bools is set.
		Assert.Single(new[] { "IceStab", "SwingAttack", "IceSpray", "RadialShot" }, attack => boss.anim.GetBool(attack));

		boss.gameObject.SendMessage("SummonIceSpike");
		Engine.Frame();
		iceSpike spike = Find("IceSpike(Clone)").GetComponent<iceSpike>();
		Assert.Equal(5 + player.totalMaxHealth / 4, spike.attackStrength);
		Assert.InRange(spike.transform.position.x, -5, 5);
		Assert.InRange(spike.transform.position.y, -4, 0.2f);

		// Waits up to 400 frames for the attack to end, and one more frame brings the weak spot
		// back.
		for (int i = 0; i < 400 && boss.isAttacking; i++) Engine.Frame();
		Engine.Frame();
		Assert.False(boss.isAttacking);
		Assert.True(boss.weakSpot.activeSelf);
	}

	[Fact]
	public void BossThreeShowsItsHeartOnceEightTurretsFallAndDiesByTheHeart()
	{
		World.StartRoom();
		BossStuff boss = Enter("BossLevel003", 27);
		for (int i = 1; i <= 8; i++)
		{
			GameObject turret = Find("Turret" + i);
			Hit(turret, 100000);
			// A destroyed turret turns into a Wall at once, but the heart waits for its
			// TurretKilled event, and only the eighth exposes it.
			Assert.Equal("Wall", turret.tag);
			Assert.False(boss.anim.GetBool("exposeHeart"));
			turret.SendMessage("TurretKilled");
			Engine.Frame();
		}
		Assert.Equal(8, boss.turretKills);
		Assert.True(boss.anim.GetBool("exposeHeart"));

		Hit(boss.weakSpot, 100000);
		Engine.Frame();
		Assert.False(boss.weakSpot.activeSelf);
		// The heart's remains move to the Floor sorting layer, and the boss turret is gone.
		Assert.Equal("Floor", Find("HeartJunk").GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Null(Find("BossTurret"));
		Assert.Equal(3, PlayerPrefs.GetInt("BossesKilled"));
	}

	[Fact]
	public void FinalEntranceStopsTheBossMusicOpensItsGateAfterTheWaitAndItsMouthLeadsToTheArenaWhereTheMusicPlays()
	{
		PlayerMovement player = World.StartRoom();
		ScoreKeeper.level = 36;
		World.Load("BossLevel004");
		Engine.Frame();
		Assert.Equal("Boss004Music", Music.clip.name);
		// The entrance sets the boss track without playing it, and the arena starts it.
		Assert.False(Music.isPlaying);
		Animator gate = Find("FinalBossGate").GetComponent<Animator>();
		World.Walk(0, 3);
		// The gate opens between 3.3 and 3.5 s after the player reaches (0, 3).
		Engine.Run(3.3f);
		Assert.False(gate.GetBool("open"));
		Engine.Run(0.2f);
		Assert.True(gate.GetBool("open"));

		World.Walk(0, 6);
		// Reaching the mouth sets the exit flag and removes the camera rig at once. The 1.4 s
		// below covers the arena load, after which the flag is cleared.
		Assert.True(player.levelExit);
		Assert.Null(Find("CF2-Rig"));
		Engine.Run(1.4f);
		Assert.Equal("BossLevel004_Arena", Application.loadedLevelName);
		Assert.True(Music.isPlaying);
		Assert.False(player.levelExit);
	}

	[Fact]
	public void BossFourSendsWavesAfterItsWaitOneMoreThanThePlayersDeathsAndCallsItsMouthShotOnItsTimer()
	{
		World.StartRoom();
		PlayerPrefs.SetInt("PlayerDeath", 1);
		BossStuff boss = Enter("BossLevel004_Arena", 36);
		// One saved death gives spawnMax 1, yet the count reaches 2 and then stops, so the waves
		// number spawnMax + 1.
		Assert.Equal(1, boss.spawnMax);
		// The first wave waits boss001TimeLimit + boss004TimeLimit. At 0.2 s short of that nothing
		// has spawned, though the shoot bool is already set.
		Engine.Run(boss.boss001TimeLimit + boss.boss004TimeLimit - 0.2f);
		Assert.Equal(0, boss.currentSpawnCount);
		Assert.True(boss.anim.GetBool("shoot"));
		Engine.Run(0.4f);
		Assert.Equal(1, boss.currentSpawnCount);
		Assert.Single(boss.boss004SpawnPoints, point => point.GetComponent<Animator>().GetBool("spawn"));
		Engine.Run(2 * boss.boss004TimeLimit);
		Assert.Equal(2, boss.currentSpawnCount);
		// The next two boss004TimeLimit spans bring the second wave, and the two after bring none.
		Engine.Run(2 * boss.boss004TimeLimit);
		Assert.Equal(2, boss.currentSpawnCount);
	}

	[Fact]
	public void BossFoursEventsBringAZwarmbeeWhoseBlastHurtsTheBossTurretShotsAndAHomingMouthShotAndItsDeathStillsTheTurrets()
	{
		PlayerMovement player = World.StartRoom();
		BossStuff boss = Enter("BossLevel004_Arena", 36);
		boss.boss004SpawnPoints[0].SendMessage("ZwarmSpawn");
		Engine.Frame();
		int health = boss.health;
		Find("Zwarmbee(Clone)").SendMessage("ZwarmbeeExplode");
		Engine.Run(0.1f);
		// The blast takes 2 * totalAttack from the boss, or half again, 3 * totalAttack.
		Assert.Contains(health - boss.health, new[] { 2 * player.totalAttack, 3 * player.totalAttack });
		Assert.Null(Find("Zwarmbee(Clone)"));

		World.Walk(2, 0);
		int guard = Guard(player);
		boss.gameObject.SendMessage("SeekingShot");
		// Steps frames until the homing shot lands, at most 300. It takes 40 and is destroyed.
		for (int i = 0; i < 300 && Guard(player) == guard; i++) Engine.Frame();
		Assert.Equal(guard - 40, Guard(player));
		Assert.Null(Find("SeekingShot(Clone)"));

		World.Walk(-3, 0);
		Engine.Run(3);
		Animator turret = Find("Turret1").GetComponent<Animator>();
		Assert.True(turret.GetBool("shoot"));
		turret.gameObject.SendMessage("Shoot");
		Assert.Equal(boss.strength, Find("BossShot(Clone)").GetComponent<projectile>().damage);

		Hit(boss.weakSpot, 1000000);
		// The boss's death removes every Boss004Turret and stops the waves.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Boss004Turret"));
		Assert.False(boss.canSpawn);
		Assert.Equal(4, PlayerPrefs.GetInt("BossesKilled"));
	}

	// ---- the beta run ----

	[Fact]
	public void BetaRunMeetsBossOneAfterFloorSixWithoutARecordAndEndsAtTheThankYouWithTheRunCleared()
	{
		PlayerMovement player = World.StartRoom();
		player.hasWeapon = true;
		Keeper.isBeta = true;
		// With isBeta set, floor 6's exit goes to boss one.
		ScoreKeeper.level = 6;
		World.Load("Dungeon 1");
		Engine.Frame();
		TakeFloorExit();
		Assert.Equal("BossLevel001", Application.loadedLevelName);
		Assert.Equal("Boss001Music", Music.clip.name);
		Assert.True(Music.isPlaying);

		Engine.Frame();
		BossStuff boss = Find("BossBody").GetComponent<BossStuff>();
		Hit(boss.weakSpot, 100000);
		Assert.Equal(0, boss.health);
		Assert.Equal(0, PlayerPrefs.GetInt("BossesKilled"));
		boss.gameObject.SendMessage("DropItem");
		World.Walk(0, -3);
		Engine.Run(1.4f);
		Assert.Equal("BetaThankYou", Application.loadedLevelName);
		Assert.Equal(6, ScoreKeeper.level);	// the beta exit enters no dungeon
		// A second after the thank-you scene loads, the player, ScoreKeeper and status canvas are
		// destroyed, which clears the run.
		Engine.Run(1);
		Assert.Null(Find("Player"));
		Assert.Null(Find("ScoreKeeper"));
		Assert.Null(Find("PlayerStatusCanvas"));
		Assert.Equal(0, Engine.Errors);
	}

	[Theory]
	[InlineData(3, "Store")]
	[InlineData(6, "BossLevel001")]
	[InlineData(7, null)]		// past floor 6 a beta exit loads nothing
	public void BetaFloorExitsLeadToTheStoreAfterFloorThreeAndToTheBossAfterFloorSix(int level, string next)
	{
		PlayerMovement player = World.StartRoom();
		Keeper.isBeta = true;
		ScoreKeeper.level = level;
		World.Load("Dungeon 1");
		Engine.Frame();
		TakeFloorExit();
		// For level 7 nothing loads, so the scene stays Dungeon 1 and levelExit stays set, while a
		// loaded exit clears it.
		Assert.Equal(next ?? "Dungeon 1", Application.loadedLevelName);
		Assert.Equal(next == null, player.levelExit);
	}

	[Fact]
	public void BetaMusicPlaysTheFirstAreaOnFloorsOneAndFourTheShopAndBossOneAndLeavesTheTrackPastFloorSix()
	{
		World.StartRoom();
		Keeper.isBeta = true;
		ScoreKeeper.level = 4;
		World.Load("Dungeon 1");
		Assert.Equal("Dungeon001Music", Music.clip.name);
		Assert.True(Music.isPlaying);
		Music.Stop();
		ScoreKeeper.level = 5;
		World.Load("Dungeon 1");
		// Floor 5 does not start the stopped track again.
		Assert.False(Music.isPlaying);
		World.Load("Store");
		Assert.Equal("ShopMusic", Music.clip.name);
		ScoreKeeper.level = 6;
		World.Load("BossLevel001");
		Assert.Equal("Boss001Music", Music.clip.name);
		ScoreKeeper.level = 10;
		World.Load("Dungeon 1");
		// Past floor 6 a beta floor leaves the boss track in place, while outside the beta floor
		// 10 plays Dungeon002Music.
		Assert.Equal("Boss001Music", Music.clip.name);
		Keeper.isBeta = false;
		World.Load("Dungeon 1");
		Assert.Equal("Dungeon002Music", Music.clip.name);
	}
}
