/*
 * Plays the example floors and store through the World and Engine helpers. Floor() walks from the
 * start room with the weapon, and Floor(level, scene) sets the static ScoreKeeper.level and then
 * loads. Nest and Spawn copy the BoardCreator's nest prefabs and send SpawnEnemy. Time moves by
 * single frames or timed runs. Results are read from public fields, Animator bools, PlayerPrefs
 * counters, the static score and Guard, which adds health and defence. The level must be set
 * before each load, since the floor is built for the level current then.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store, floors, creatures, nests, pickups and hazards, on the
// floors and the store as the example builds them (ScenesDungeon.cs): the first barrel at (0, 3.5),
// the pickups row at y -2, the hazards row at y -6, the hall's ghost at (25, -4), an empty lane at
// y -10. Creatures are hit as the attack volumes hit them, by the EnemyHit message, or by a swing.
public class DungeonTests
{
	static BoardCreator Board { get { return GameObject.Find("GameManager").GetComponent<BoardCreator>(); } }
	static AudioSource Music { get { return Completed.SoundManager.instance.musicSource; } }
	static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static Text Popup() { return GameObject.Find("PopupText(Clone)").GetComponent<Text>(); }
	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	static int Count<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length; }
	/// <summary>
	/// Counts objects of that exact name, so clones are counted under their "(Clone)" name.
	/// </summary>
	static int Named(string name) { return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }
	static int Guard(PlayerMovement player) { return player.health + player.currentDefense; }
	static EnemyStuff Ghost { get { return GameObject.Find("Screamer").GetComponent<EnemyStuff>(); } }

	/// <summary>What an animation event or a script's message does: a message by name.</summary>
	static void Send(UnityEngine.Object target, string message)
	{
		(target as GameObject ?? ((Component)target).gameObject).SendMessage(message);
	}

	/// <summary>From the start: the weapon taken in the start room, then through the door into Dungeon Floor 1.</summary>
	static PlayerMovement Floor()
	{
		PlayerMovement player = World.StartRoom();
		// The weapon lies at (3, 0). The Action press and frame take it before the walk to the
		// door at (0, 6) and the 1.4 s load.
		World.Walk(3, 0);
		Engine.Press("Action");
		Engine.Frame();
		World.Walk(0, 6);
		Engine.Run(1.4f);
		return player;
	}

	/// <summary>A floor of a level, loaded as an exit loads it, after the start room.</summary>
	static PlayerMovement Floor(int level, string scene = "Dungeon 1")
	{
		PlayerMovement player = World.StartRoom();
		// Set before loading, so the floor is built for this level.
		ScoreKeeper.level = level;
		World.Load(scene);
		Engine.Frame();
		return player;
	}

	/// <summary>A nest of the floor's kind (its place in BoardCreator.nests) put at a place.</summary>
	static enemyNest Nest(int kind, float x, float y)
	{
		// Kinds by index, as the kill counters show: 0 Toothy, 1 SnakeHead, 2 Slime, 3 Diseased, 4
		// Devourer.
		return UnityEngine.Object.Instantiate(Board.nests[kind], new Vector3(x, y, 0), Quaternion.identity).GetComponent<enemyNest>();
	}

	/// <summary>A creature from a new nest, as the nest's spawn animation's event makes it.</summary>
	static EnemyStuff Spawn(int kind, float x, float y, out enemyNest nest)
	{
		nest = Nest(kind, x, y);
		Send(nest, "SpawnEnemy");
		Engine.Frame();
		// The creature is made under the nest, which is how it is found here.
		return nest.GetComponentInChildren<EnemyStuff>();
	}

	static void ClearFloor()
	{
		// 100000 exceeds any nest's health, and 0.3 s lets the nests die and the exit appear.
		foreach (GameObject nest in GameObject.FindGameObjectsWithTag("EnemyNest")) nest.SendMessage("EnemyHit", 100000);
		Engine.Run(0.3f);
	}

	// ---- the floor ----

	[Fact]
	public void FromTheDoorAFloorOfRoomsAndNestsCountsDownToAnExitThatLeadsToTheNextFloor()
	{
		PlayerMovement player = Floor();
		Assert.Equal(("Dungeon 1", "Dungeon Floor 1", "The Hollowed Halls"), (Application.loadedLevelName, TextOf("DungeonFloor"), TextOf("DungeonName_Fill")));
		Assert.Equal(("Dungeon001Music", true), (Music.clip.name, Music.isPlaying));
		// There is one barrel per room, so barrels count the rooms, and floor 1 gives 3 nests a
		// room.
		int rooms = Count<explosive>(), nests = Count("EnemyNest");
		Assert.InRange(rooms, 3, 5);
		Assert.Equal(rooms * 3, nests);
		Assert.Equal("Nests remaining: " + nests, TextOf("NestsRemaining"));

		// Up to the first barrel, a swing, and away down the hall before its fuse burns out: the
		// barrels set one another off and take every nest, each for its points times the combo.
		World.Walk(0, 2.6f);
		World.Attack(0, 1, 0.3f);
		World.Walk(0, -5);
		Engine.Run(3.5f);
		Assert.Equal(0, Count("EnemyNest"));
		Assert.Equal("Nests remaining: 0", TextOf("NestsRemaining"));
		// Each nest is worth 40 times a combo that rises by one per kill: with 9 nests that is 40
		// * (1 + ... + 9) = 40 * 45 = 1800.
		Assert.Equal(40 * nests * (nests + 1) / 2, ScoreKeeper.score);
		GameObject exit = GameObject.FindGameObjectWithTag("Exit");
		// The exit opens 3 units to the player's right.
		Assert.Equal(player.transform.position + new Vector3(3, 0, 0), exit.transform.position);
		Assert.True(exit.GetComponent<PortalController>().levelEndPortal.activeSelf);
		GameObject straggler = UnityEngine.Object.Instantiate(Board.nests[0].GetComponent<enemyNest>().spawnedEnemy, exit.transform.position, Quaternion.identity);
		Engine.Run(0.1f);
		// A creature spawned at the open exit is removed within 0.1 s.
		Assert.True(straggler == null);

		World.Walk(3, -5);
		Engine.Run(1.4f);
		// Floor 2 shows no area title.
		Assert.Equal((2, "Dungeon Floor 2", ""), (ScoreKeeper.level, TextOf("DungeonFloor"), TextOf("DungeonName_Fill")));
		// Floor 2 lays 5 to 7 rooms, two more than floor 1.
		Assert.InRange(Count<explosive>(), 5, 7);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TheExitLeadsToTheStoreTheBossOrADeeperAreaByLevelAndOpensAwayFromAnOuterWallOnTheRight()
	{
		foreach ((int level, string next) in new[] { (3, "Store"), (9, "BossLevel001"), (10, "Dungeon 2") })
		{
			PlayerMovement player = Floor(level, level == 10 ? "Dungeon 2" : "Dungeon 1");
			if (level == 10)
			{
				// Floor 10 opens the Wasted Crypts: more and fuller rooms, its title and music.
				int rooms = Count<explosive>();
				Assert.InRange(rooms, 13, 15);
				// 64 / 10 gives 6 nests a room in integer division.
				Assert.Equal(rooms * (64 / 10), Count("EnemyNest"));
				Assert.Equal(("The Wasted Crypts", "Dungeon Floor 10"), (TextOf("DungeonName_Fill"), TextOf("DungeonFloorOL")));
				Assert.Equal(("Dungeon002Music", true), (Music.clip.name, Music.isPlaying));
			}
			World.Walk(-3, -5);
			ClearFloor();
			// At (-3, -5) the player has an outer wall on the right, so the exit opens 3 units to
			// the left instead.
			Assert.True(player.outerWallOnRight);
			Vector3 exit = GameObject.FindGameObjectWithTag("Exit").transform.position;
			Assert.Equal(new Vector3(-6, -5, 0), exit);
			World.Walk(exit.x, exit.y);
			Engine.Run(1.4f);
			Assert.Equal(next, Application.loadedLevelName);
		}
		// The last pass left level 10 through Dungeon 2, so the level is 11 and the crypts' music
		// is kept.
		Assert.Equal((11, "Dungeon002Music"), (ScoreKeeper.level, Music.clip.name));
	}

	// ---- creatures ----

	[Fact]
	public void ACreatureFromANestChasesAndBitesThePlayerThenFallsToItsBlowsForPointsTimesComboDropsAndChunks()
	{
		PlayerMovement player = Floor();
		World.Walk(4, -10);
		EnemyStuff toothy = Spawn(0, 8, -10, out enemyNest nest);
		int guard = Guard(player), chunks = Count("EnemyChunks");
		Engine.Run(4);
		// From x 8 it stops within reach of the player at 4 and bites once for floor 1's strength
		// of 8.
		Assert.InRange(toothy.transform.position.x, 4.7f, 4.81f);
		Assert.Equal(guard - 8, Guard(player));

		// Up to ten swings to the right, stopping once it is destroyed.
		for (int swings = 0; toothy != null && swings < 10; swings++) World.Attack(1, 0, 0.3f);
		Assert.True(toothy == null);
		// 10 points times a combo of 1.
		Assert.Equal(10, ScoreKeeper.score);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("ToothyKilled"), PlayerPrefs.GetInt("MonstersKilled")));
		// One drop, thrown at the player's feet, where it may be taken at once.
		Assert.Equal((chunks + 3, 1, false), (Count("EnemyChunks"), toothy.amountDropped, toothy.doesDrop));
		// The kill restarts its nest's spawn delay.
		Assert.InRange(nest.spawnTimerDelay, 0, 0.5f);

		// One with nothing to drop dies as well.
		toothy = Spawn(0, 8, -10, out _);
		// An empty drop list with doesDrop cleared must still die without errors.
		toothy.drops = new Rigidbody2D[0];
		toothy.doesDrop = false;
		toothy.SendMessage("EnemyHit", 1000);
		Engine.Run(0.1f);
		Assert.True(toothy == null);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void CreaturesAndNestsGrowWithTheFloorLevel()
	{
		// Each row holds the level, then the creature's health, points and strength and the nest's
		// health and points, read straight after spawning.
		foreach ((int level, int health, int points, int strength, int nestHealth, int nestPoints) in
			new[] { (1, 30, 10, 8, 100, 40), (5, 130, 35, 18, 420, 80), (15, 480, 85, 38, 1220, 180) })
		{
			Floor(level);
			EnemyStuff toothy = Spawn(0, 20, -10, out enemyNest nest);
			Assert.Equal((health, points, strength), (toothy.health, toothy.points, toothy.enemyStrength));
			Assert.Equal((nestHealth, nestPoints), (nest.health, nest.points));
		}
	}

	[Fact]
	public void BlowsTakeTheirStrengthOrHalfAgainOnACriticalRollWithAFloatingNumberASlashAndSpray()
	{
		PlayerMovement player = Floor(1);
		EnemyStuff toothy = Spawn(0, 20, -10, out _);
		player.criticalHitChance = 0;		// no roll of 1 to 99 is at or below it
		Engine.Frame();
		toothy.SendMessage("EnemyHit", 10);
		// Floor 1 health 30 less 10 is 20. A plain blow shows a white number at scale 1, one slash
		// and one spray, and at most one splat.
		Assert.Equal(20, toothy.health);
		Assert.Equal(("10", Color.white, 1f), (Popup().text, Popup().color, Popup().transform.localScale.x));
		Assert.Equal((1, 1), (Named("Slash(Clone)"), Named("BloodSpray(Clone)")));
		Assert.InRange(Named("BloodSplat(Clone)"), 0, 1);

		player.criticalHitChance = 99;		// every roll is
		Engine.Frame();
		toothy.SendMessage("EnemyHit", 7);
		// 7 * 1.5 is 10.5 and the health falls by 10, so the fraction is dropped. The number turns
		// orange and grows, and the camera's size drops below 5.
		Assert.Equal(10, toothy.health);
		Assert.Equal(("10", (Color)new Color32(255, 140, 0, 255)), (Popup().text, Popup().color));
		Assert.True(Popup().transform.localScale.x > 1);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize < 5);
	}

	[Fact]
	public void AFrozenCreatureShowsItsIceAndHoldsItsAttackUntilItThawsAndABlowKnocksItBack()
	{
		Floor(1);
		World.Walk(0, -10);
		EnemyStuff toothy = Spawn(0, 3, -10, out _);
		Send(toothy, "Frozen");
		Vector3 at = toothy.transform.position;
		// While frozen the ice shows, the animator stops, and it neither attacks nor moves.
		Engine.Run(2);
		Assert.Equal((true, 0f, false, at), (toothy.icecube.activeSelf, toothy.anim.speed, toothy.anim.GetBool("attack"), toothy.transform.position));
		Engine.Run(2.8f);
		Assert.Equal(at, toothy.transform.position);
		// The thaw comes after 4.8 s and by 5.2 s after Frozen.
		Engine.Run(0.4f);
		Assert.False(toothy.frozen);
		Engine.Run(1.5f);
		Assert.True(toothy.anim.GetBool("attack"));
		World.Walk(-3, -10);
		Engine.Run(1.2f);
		Assert.False(toothy.icecube.activeSelf);

		Engine.Run(2);
		float x = toothy.transform.position.x;
		World.Attack(1, 0, 0.3f);
		// One swing pushes it more than 0.2 to the right, away from the player.
		Assert.True(toothy.transform.position.x > x + 0.2f);
	}

	[Fact]
	public void BitersAttackOnTheirCooldownTheSlimesBiteFreezesAndAllStandDownOnceThePlayerIsDead()
	{
		PlayerMovement player = Floor(1);
		World.Walk(0, -10);
		EnemyStuff slime = Spawn(2, 3, -10, out _);
		int guard = Guard(player);
		Engine.Run(2.1f);
		// It stands still for the attack clip's length (0 here), and its bite keeps the level bonus.
		Assert.Equal((true, true, true), (player.frozen, slime.anim.GetBool("attack"), slime.canMove));
		Assert.Equal(guard - (slime.enemyStrength + 6), Guard(player));
		float first = slime.lastShotTime;
		Engine.Run(1.5f);
		// Within 1.5 s it makes no second attack, and the next comes 2 to 2.1 s after the first.
		Assert.Equal((true, first), (slime.canMove, slime.lastShotTime));
		Engine.Run(1);
		Assert.InRange(slime.lastShotTime - first, 2, 2.1f);

		player.health = 0;
		Engine.Run(0.1f);
		// Once the player is dead its ranges go to zero, its stop range to 100 and its pathfinder
		// off.
		Assert.Equal((0f, 0f, 100f, false), (slime.shootRange, slime.searchRange, slime.stopRange, slime.pathfinder.enabled));
	}

	[Fact]
	public void ShotsScreamsAndCloudsComeFromTheirAnimationEventsAndAScreamBreaksWalls()
	{
		PlayerMovement player = Floor(2);
		World.Walk(0, -10);
		EnemyStuff snake = Spawn(1, 5, -10, out _);
		Engine.Run(2);
		Assert.InRange(snake.transform.position.x, 2.4f, 2.6f);
		int guard = Guard(player);
		Send(snake, "FireProjectile");
		// The floor 2 shot does 6 + 2 * 2 = 10, lands within a second and leaves no shot behind.
		Assert.Equal(6 + 2 * 2, GameObject.Find("EnemyShot(Clone)").GetComponent<projectile>().damage);
		Engine.Run(1);
		Assert.Equal((guard - 10, 0), (Guard(player), Named("EnemyShot(Clone)")));

		EnemyStuff diseased = Spawn(3, -4, -10, out _);
		Engine.Run(2);
		guard = Guard(player);
		Send(diseased, "AOEAttackDOT");
		Engine.Run(0.1f);
		// The cloud takes 4 + 2 * 2 = 8 on floor 2.
		Assert.Equal(guard - (4 + 2 * 2), Guard(player));

		// The hall's ghost screams where it is: at a room's walls here, out of the player's reach.
		Ghost.transform.position = new Vector3(4, 4.5f, 0);
		int walls = Count("Wall");
		guard = Guard(player);
		string log = World.Log(() => { Send(Ghost, "AOEAttack"); Engine.Run(0.1f); });
		// Two walls go, the player out of reach loses nothing, and the pathfinding graph is
		// updated.
		Assert.Equal((walls - 2, guard), (Count("Wall"), Guard(player)));
		Assert.Contains("AstarPath: graph updated", log);
		World.Walk(4, 3);
		guard = Guard(player);
		Send(Ghost, "AOEAttack");
		Engine.Run(0.1f);
		// Within reach the scream takes 10 + 12 * 2 = 34.
		Assert.Equal(guard - (10 + 12 * 2), Guard(player));
	}

	[Fact]
	public void ADevourerEatsChunksToGrowAndAfterFourBecomesABladeOrABlaster()
	{
		PlayerMovement player = Floor(1);
		World.Walk(0, -10);
		EnemyStuff seed = Spawn(4, 6, -10, out _);
		EnemyStuff toothy = Spawn(0, 6.5f, -10, out enemyNest nest);
		Engine.Run(4);
		toothy.SendMessage("EnemyHit", 1000);
		Engine.Run(0.2f);
		// The Toothy's three chunks are eaten, giving health 330, and the seed form stays until
		// more food.
		Assert.Equal((3, 330, true), (seed.devouredFood, seed.health, seed.devourerSeed));

		Send(nest, "SpawnEnemy");
		Engine.Run(4);
		nest.GetComponentInChildren<EnemyStuff>().SendMessage("EnemyHit", 1000);
		Engine.Run(0.2f);
		Assert.False(seed.devourerSeed);
		Assert.NotEqual(seed.devourerBlade, seed.devourerBlaster);
		// The second meal gives it one form only, health between 430 and 630, and its devour
		// radius off. A blade spins and chases the player, while a blaster gets a mass of 10000
		// and can no longer move.
		Assert.InRange(seed.health, 430, 630);
		Assert.False(seed.transform.Find("DevourRadius").gameObject.activeSelf);
		if (seed.devourerBlade) Assert.Equal((true, player.transform), (seed.devourerBladeSpinner.activeSelf, seed.pathfinder.target));
		else Assert.Equal((10000f, false), (seed.rb2d.mass, seed.canMove));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void AZwarmbeeLocksAfterItsFirstAttackAndItsBlastHitsForAFixedAmountWithoutScore()
	{
		PlayerMovement player = Floor(1);
		// The extra saved health lets the player survive the 175-point blast.
		PlayerPrefs.SetInt("BonusHealth", 200);
		World.Walk(0, -10);
		player.health = 300;
		EnemyStuff bee = UnityEngine.Object.Instantiate(Scenes.Enemy("Zwarmbee"), new Vector3(3, -10, 0), Quaternion.identity).GetComponent<EnemyStuff>();
		Engine.Run(2.5f);
		// After its first attack its pathfinder is stopped and off, and it stays put as the player
		// moves.
		Assert.Equal((0f, false), (bee.pathfinder.speed, bee.pathfinder.enabled));
		float x = bee.transform.position.x;
		World.Walk(-3, -10);
		Engine.Run(1);
		Assert.Equal(x, bee.transform.position.x);

		World.Walk(x - 0.5f, -10);
		int guard = Guard(player);
		Send(bee, "ZwarmbeeExplode");
		Engine.Run(0.1f);
		Assert.True(bee == null);
		Assert.Equal(guard - 175, Guard(player));
		// The blast counts in MonstersKilled but gives no score and no combo.
		Assert.Equal((0, 0, 1), (ScoreKeeper.score, ScoreKeeper.comboAmount, PlayerPrefs.GetInt("MonstersKilled")));
	}

	[Fact]
	public void EachKindCountsItsKillsForPointsTimesTheRisingComboAndTheBloodRelicHealsByRank()
	{
		PlayerMovement player = Floor(1);
		player.hasBloodRelic = true;
		string[] counters = { "ToothyKilled", "SnakeHeadKilled", "SlimeKilled", "DiseasedKilled", "DevourerKilled", "ScreamerKilled" };
		// Blood-relic heals per kind, each taken at accessory rank kind + 1, so the Diseased at
		// rank 4 heals 18.
		int[] heals = { 4, 8, 12, 18, 24, 40 };
		for (int kind = 0; kind < 6; kind++)
		{
			EnemyStuff creature = kind < 5 ? Spawn(kind, 20, -10, out _) : Ghost;
			player.accessoryRank = kind + 1; player.health = 50;
			creature.SendMessage("EnemyHit", 10000);
			Engine.Frame();
			Assert.Equal((1, 50 + heals[kind]), (PlayerPrefs.GetInt(counters[kind]), player.health));
		}
		Assert.Equal(6, PlayerPrefs.GetInt("MonstersKilled"));
		// Points per kind are 10, 15, 10, 20, 25 and 20, each times the combo 1 to 6: 10 + 30 + 30
		// + 80 + 125 + 120 = 395.
		Assert.Equal(10 * 1 + 15 * 2 + 10 * 3 + 20 * 4 + 25 * 5 + 20 * 6, ScoreKeeper.score);
	}

	// ---- nests ----

	[Fact]
	public void ANestStirsWhenThePlayerComesNearAndDiesForItsPointsAHealDropsAndChunks()
	{
		PlayerMovement player = Floor();
		World.Walk(0, -10);
		enemyNest nest = Nest(0, 8, -10);
		Engine.Run(5);
		// Eight units away the nest does not stir, and at four it does within 3.2 s.
		Assert.False(nest.anim.GetBool("enemySpawn"));
		World.Walk(4, -10);
		Engine.Run(3.2f);
		Assert.True(nest.anim.GetBool("enemySpawn"));

		player.hasBloodRelic = true; player.accessoryRank = 2; player.health = 50;
		int chunks = Count("EnemyChunks"), pickups = Count<coinPickup>();
		nest.SendMessage("EnemyHit", 60);
		// Floor 1 nest health 100 less 60 is 40.
		Assert.Equal(("60", 40), (Popup().text, nest.health));
		nest.SendMessage("EnemyHit", 60);
		Engine.Run(0.3f);
		Assert.True(nest == null);
		// The nest gives 40 points at combo 1, and the relic at rank 2 heals 8, from 50 to 58.
		// Three chunks and one coin drop.
		Assert.Equal((40, 58), (ScoreKeeper.score, player.health));
		Assert.Equal((chunks + 3, pickups + 1), (Count("EnemyChunks"), Count<coinPickup>()));
	}

	[Fact]
	public void NestBlowsGrowWithTheBestiaryTierOfTheirOwnKind()
	{
		Floor(1);
		enemyNest toothy = Nest(0, 20, -10), snake = Nest(1, 24, -10);
		Engine.Frame();
		toothy.health = snake.health = 1000;
		// ToothyKilled sets the tier of a blow of 10: below 250 it lands as 10 in white, from 250
		// as 50 in cyan, from 500 as 90 in magenta, and from 1000 as 130 in yellow.
		foreach ((int kills, int damage, Color colour) in new[] { (249, 10, Color.white), (250, 50, Color.cyan), (500, 90, Color.magenta), (1000, 130, Color.yellow) })
		{
			PlayerPrefs.SetInt("ToothyKilled", kills);
			int health = toothy.health;
			toothy.SendMessage("EnemyHit", 10);
			Assert.Equal((health - damage, damage.ToString(), colour), (toothy.health, Popup().text, Popup().color));
			Engine.Frame();
		}
		snake.SendMessage("EnemyHit", 10);
		// The snake nest does not use ToothyKilled, so its blow stays 10.
		Assert.Equal(990, snake.health);
	}

	[Fact]
	public void ANestSpawnsOnlyBelowItsCapAndAKillRestartsItsDelay()
	{
		Floor(1);
		World.Walk(0, -10);
		enemyNest nest = Nest(1, 4, -10);
		Send(nest, "SpawnEnemy"); Send(nest, "SpawnEnemy");
		Engine.Run(5);
		// After 5 s it holds 3, and with the count at that cap the spawn animation stays off.
		Assert.Equal((3, false), (nest.curSpawn, nest.anim.GetBool("enemySpawn")));

		nest.GetComponentInChildren<EnemyStuff>().SendMessage("EnemyHit", 1000);
		Engine.Run(0.5f);
		Assert.Equal((2, false), (nest.curSpawn, nest.anim.GetBool("enemySpawn")));
		// A kill frees a place and restarts the delay, which reads 0.4 to 0.55 after 0.5 s, and
		// spawning resumes within 4 s.
		Assert.InRange(nest.spawnTimerDelay, 0.4f, 0.55f);
		Engine.Run(4);
		Assert.True(nest.anim.GetBool("enemySpawn"));
	}

	// ---- pickups ----

	[Fact]
	public void ThePickupsRowGivesACoinDrawnInThenHealthDefenceBuffsAndAFullHeal()
	{
		PlayerMovement player = Floor();
		player.health = 40; player.currentDefense = 0;
		World.Walk(0, -2);
		Engine.Run(1);
		// The coin adds 25 to both the current and the lifetime count.
		Assert.Equal((25, 25), (player.currentCoins, player.totalCoins));
		World.Walk(5, -2);
		// The health pickup gives totalMaxHealth / 5 and the defence pickup totalDefense / 6, in
		// integer division.
		Assert.Equal(40 + player.totalMaxHealth / 5, player.health);
		World.Walk(8, -2);
		Assert.Equal(player.totalDefense / 6, player.currentDefense);
		World.Walk(11, -2);
		World.Walk(14, -2);
		// Attack buff 5 at x 11, and speed buff 0.2 at x 14.
		Assert.Equal((5, 0.2f), (player.passAttack, player.passSpeed));
		int defense = player.currentDefense;
		World.Walk(17, -2);
		Engine.Run(1);
		Assert.Equal(5, player.passDefRegenSpeed);
		// The regen buff adds 5 to 6 defence in one second.
		Assert.InRange(player.currentDefense - defense, 5, 6);
		World.Walk(20, -2);
		// The full heal at x 20 fills both health and defence.
		Assert.Equal((player.totalMaxHealth, player.totalDefense), (player.health, player.currentDefense));
	}

	[Fact]
	public void BuffsWaitForTheirTimeAndCoinsComeOnlyWithinTheVacuumRangeThatTheMagnetDoubles()
	{
		PlayerMovement player = World.StartRoom();
		World.Load("Dungeon 1");
		World.Walk(11, -2);
		Assert.Equal(0, player.passAttack);
		Engine.Run(1);
		// The attack buff applies only after about a second on it.
		Assert.Equal(5, player.passAttack);

		World.Walk(-1, -2);
		Engine.Run(1);
		Assert.Equal(0, player.currentCoins);
		coinPickup.vacuumRange = 5;
		Engine.Run(1);
		// From x -1 the coin is out of reach. With vacuumRange raised to 5, the MagicMagnet's
		// value in the store test, it is drawn in.
		Assert.Equal(25, player.currentCoins);
	}

	// ---- hazards ----

	[Fact]
	public void TheHazardsRowHurtsSlowsBloodiesAndFreezesTheCrateBreaksIntoCoinsAndTheSpikeStrikes()
	{
		PlayerMovement player = Floor();
		int guard = Guard(player);
		World.Walk(2, -6);
		Engine.Run(1.1f);
		// The first hazard hurts 10 + 2 * 1 on floor 1 within 1.1 s.
		Assert.Equal(guard - (10 + 2 * 1), Guard(player));
		World.Walk(4, -6);
		Assert.True(player.slowdown);
		World.Walk(6, -6);
		Assert.Equal((false, true), (player.slowdown, player.steppedInBlood));
		Send(player, "RightStep");
		// A right step after the blood leaves one bloody footprint.
		Assert.Equal(1, Named("BloodyFootprint(Clone)"));
		World.Walk(8, -6);
		Assert.True(player.frozen);
		Engine.Run(1.5f);
		// The freeze ends within 1.5 s.
		Assert.False(player.frozen);

		World.Walk(9.2f, -6);
		World.Attack(1, 0, 0.3f);
		Assert.Equal((0, 1), (Named("Crate"), PlayerPrefs.GetInt("Breakable")));
		// Three coins, counted whether still lying or already collected at 25 each.
		Assert.Equal(3, Named("Coin(Clone)") + player.currentCoins / 25);

		World.Walk(12, -6);
		guard = Guard(player);
		Send(GameObject.Find("IceSpike"), "StrikeDamage");
		Engine.Run(0.3f);
		// The spike's strike takes 5 + totalMaxHealth / 4.
		Assert.Equal(guard - (5 + player.totalMaxHealth / 4), Guard(player));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void GroundHazardsGrowWithTheFloorHitOncePerTheirTimeSpareTheHerosSockAndLetGoWhenLeftOrGone()
	{
		PlayerMovement player = Floor(4);
		PlayerPrefs.SetInt("BonusHealth", 200); player.health = 300;
		player.hasHerosSock = true;
		World.Walk(2, -6);
		int guard = Guard(player);
		Engine.Run(2);
		Assert.Equal(guard, Guard(player));
		World.Walk(4, -6);
		// The sock spares both the damage and the slowdown.
		Assert.False(player.slowdown);

		player.hasHerosSock = false;
		Engine.Run(0.1f);
		Assert.True(player.slowdown);
		UnityEngine.Object.Destroy(GameObject.Find("SlowFloor"));
		Engine.Frame();
		// Taking off the sock slows the player at once, and destroying the slow floor lets go
		// within a frame.
		Assert.False(player.slowdown);

		World.Walk(2, -6);
		guard = Guard(player);
		Engine.Run(2.5f);
		// Floor 4 hits are 10 + 2 * 4 = 18, once per interval, so 2 or 3 of them land in 2.5 s.
		Assert.Contains(guard - Guard(player), new[] { 2 * (10 + 2 * 4), 3 * (10 + 2 * 4) });
	}

	[Fact]
	public void AStruckBarrelBlowsAfterItsFuseHurtingByLevelSparingGhostsBreakingWallsAndCratesAndSettingOffTheNext()
	{
		PlayerMovement player = Floor(2);
		PlayerPrefs.SetInt("BonusHealth", 400); player.health = 500;
		Ghost.transform.position = new Vector3(1, 5, 0);
		GameObject.Find("Crate").transform.position = new Vector3(-1, 5, 0);
		GameObject.Find("IceSpike").transform.position = new Vector3(-1, 2, 0);
		int barrels = Count<explosive>(), walls = Count("Wall");
		World.Walk(0, 2.6f);
		World.Attack(0, 1, 0.3f);
		Engine.Run(2.5f);
		// No barrel has blown after 2.5 s of fuse.
		Assert.Equal(barrels, Count<explosive>());
		EnemyStuff toothy = Spawn(0, 3, 6, out _);
		int guard = Guard(player);
		string log = World.Log(() => Engine.Run(1));

		// Within the next second every barrel and every wall are gone, two walls per barrel.
		Assert.Equal((0, 0, 2 * barrels), (Count<explosive>(), Count("Wall"), walls));
		// The first graph update is around the struck barrel at (0, 3.5).
		Assert.Contains("AstarPath: graph updated around (0.00, 3.50, 0.00)", log);
		// The blown barrel's shell is set off by no blast, its own or the next barrel's.
		Assert.Equal(guard - (125 + 25 * 2), Guard(player));
		Assert.True(toothy == null);
		// The ghost keeps its full floor-2 health, 40 + 20 * 2 = 80.
		Assert.Equal(40 + 20 * 2, Ghost.health);
		// The crate and ice spike break, and Breakable records 1.
		Assert.Equal((0, 0, 1), (Named("Crate"), Named("IceSpike"), PlayerPrefs.GetInt("Breakable")));
	}

	[Fact]
	public void IceSpikesFallInTheirSpawnersZoneStrikeOnlyInTheirWindowThenSetIntoABlockWithAnAura()
	{
		PlayerMovement player = Floor(1);
		Send(GameObject.Find("IceSpikeSpawner"), "IceSpikeSummon");
		Vector3 place = GameObject.Find("IceSpike(Clone)").transform.position;
		Assert.InRange(place.x, -5, 5);
		// The summoned spike lands within x -5 to 5 and y -4 to 0.2.
		Assert.InRange(place.y, -4, 0.2f);

		iceSpike spike = GameObject.Find("IceSpike").GetComponent<iceSpike>();
		World.Walk(12, -6);
		int guard = Guard(player);
		Engine.Run(1);
		// The scene's spike does nothing on its own: no damage, and its box stays off.
		Assert.Equal((guard, false), (Guard(player), spike.iceBox.enabled));
		Send(spike, "StrikeDamage"); Send(spike, "EnableAura");
		Engine.Run(1);
		Assert.Equal(guard - (5 + player.totalMaxHealth / 4), Guard(player));
		// Only its StrikeDamage and EnableAura events bring the damage, the solid box and the
		// aura.
		Assert.Equal((true, true), (spike.iceBox.enabled, spike.iceAura.activeSelf));
	}

	// ---- the store ----

	[Fact]
	public void TheStoreFillsItsSlotsForCoinsSellsUpgradesThatRaiseSavedBonusesAndTheirPriceAndLeadsOn()
	{
		PlayerMovement player = World.StartRoom();
		ScoreKeeper.level = 3;
		World.Load("Store");
		Engine.Run(0.1f);
		Assert.Equal("ShopMusic", Music.clip.name);
		itemGenerator[] items = Array.FindAll(UnityEngine.Object.FindObjectsOfType<itemGenerator>(), item => item.name.EndsWith("(Clone)"));
		Assert.Equal(4, items.Length);
		foreach (itemGenerator item in items)
		{
			Assert.True(item.shopItem && item.GetComponent<Rigidbody2D>().isKinematic);
			// There are four slots at x -3, -1, 1 and 3, each a kinematic shop item.
			Assert.Contains(item.transform.position.x, new[] { -3f, -1, 1, 3 });
			(int low, int high) = item.weapon ? (60, 99) : item.helmet ? (25, 49) : item.armor ? (30, 54) : (140, 249);
			// Price ranges by type are weapon 60-99, helmet 25-49, armor 30-54, and anything else
			// 140-249.
			Assert.InRange(item.price, low, high);
		}

		player.currentCoins = 75;
		World.Walk(0, -2);
		Engine.Press("Action");
		Engine.Frame();
		// The defence upgrade costs 50 of the 75 coins, leaving 25, adds 10 to BonusDefense and
		// leaves the shelf.
		Assert.Equal((25, 10), (player.currentCoins, PlayerPrefs.GetInt("BonusDefense")));
		Assert.Null(GameObject.Find("DefenceUpgrade"));

		World.Walk(0, 5);
		Engine.Run(1.4f);
		// The store door leads to Dungeon 1 and moves the level from 3 to 4.
		Assert.Equal(("Dungeon 1", 4), (Application.loadedLevelName, ScoreKeeper.level));
		World.Load("Store");
		Engine.Frame();
		// With BonusDefense 10 the next defence upgrade costs 50 + 10 * 10 = 150.
		Assert.Equal(50 + 10 * 10, GameObject.Find("DefenceUpgrade").GetComponent<itemGenerator>().price);
	}

	[Fact]
	public void EveryRelicEquipmentAndPassiveOfTheStoreShowsItsNameAndTakesEffectWhenBought()
	{
		PlayerMovement player = World.StartRoom();
		World.Load("Store");
		var effects = new System.Collections.Generic.Dictionary<string, Func<bool>> {
			["BloodRelic"] = () => player.hasBloodRelic, ["FlamestepRelic"] = () => player.hasFlamestepRelic,
			["HerosSock"] = () => player.hasHerosSock, ["SoulLauncher"] = () => GameObject.Find("LaunchPoint_R") != null,
			["DevilsOrb"] = () => player.devilsOrb.activeSelf, ["BlueBotsEye"] = () => player.blueBotsEye.activeSelf,
			["LegendsShield"] = () => player.legendsShield.activeSelf, ["MagicMagnet"] = () => coinPickup.vacuumRange == 5,
			["GoofyClover"] = () => player.totalCriticalHitChance == player.criticalHitChance + player.cloverBonus };
		GameObject[] stock = GameObject.Find("StoreItems").GetComponent<storeItemGeneration>().itemsToSpawn;
		// Every accessory in stock must have an effect checked here.
		Assert.Equal(effects.Count, Array.FindAll(stock, item => item.GetComponent<itemGenerator>().accessory).Length);
		foreach (var effect in effects)
		{
			World.Walk(20, 20);
			// Each item is placed at (20, 20), where the player stands, so its name and effect
			// text show.
			itemGenerator item = UnityEngine.Object.Instantiate(Array.Find(stock, i => i.name == effect.Key), new Vector3(20, 20, 0), Quaternion.identity).GetComponent<itemGenerator>();
			item.shopItem = true;
			player.currentCoins = 1000;
			Engine.Run(0.1f);
			Assert.Equal(item.itemType, TextOf("ItemName"));
			Assert.Equal(item.accessoryEffects, TextOf("AccessoryText"));
			Assert.False(effect.Value());
			Engine.Press("Action");
			Engine.Run(0.05f);
			Assert.True(effect.Value(), effect.Key);
			// Buying takes the price and applies the effect within 0.05 s.
			Assert.Equal(1000 - item.price, player.currentCoins);
		}
	}

	[Fact]
	public void UpgradePricesGrowWithWhatWasBoughtAndTheFloorAndTheMoveUpgradeIsGoneFromFortyOn()
	{
		World.StartRoom();
		ScoreKeeper.level = 6;
		PlayerPrefs.SetInt("BonusHealth", 30); PlayerPrefs.SetInt("BonusAttack", 10); PlayerPrefs.SetInt("BonusMoveCount", 39);
		World.Load("Store");
		Engine.Frame();
		Func<string, int> price = name => GameObject.Find(name).GetComponent<itemGenerator>().price;
		// BonusHealth 30 adds 10 a point (300), BonusAttack 10 adds 15 a point (150), and no
		// defence bonus leaves 50. The move upgrade costs 200 per purchase, and the full heal
		// costs 600 on floor 6.
		Assert.Equal((50 + 300, 50 + 150, 50, 50 + 39 * 200, 600),
			(price("HealthUpgrade"), price("AttackUpgrade"), price("DefenceUpgrade"), price("MoveUpgrade"), price("FullHeal")));
		PlayerPrefs.SetInt("BonusMoveCount", 40);
		World.Load("Store");
		Engine.Frame();
		// At 40 bought the move upgrade is not offered.
		Assert.Null(GameObject.Find("MoveUpgrade"));
	}
}
