/*
 * Drives whole play scenarios through the World and Engine helpers. Each test resets the world,
 * loads scenes by name, steps frames or seconds of simulated time, and sends input or messages to
 * named objects. It then asserts on components, saved PlayerPrefs, static ScoreKeeper fields and
 * the log that World.Log captures around an action. xUnit builds a fresh instance for each test
 * and calls Dispose after it, so any logged error fails the test that caused it. The helpers find
 * objects by name, so renaming a scene object breaks every lookup that uses the name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus, the start room, score and combo, the relics, death and restart, pause and options, the
// camera, play time, the debug buttons, the multiplayer player, the path agent and the small parts,
// through the example's scenes as the start runs them.
public class GameTests : IDisposable
{
	/// <summary>Every test runs without a logged error or exception.</summary>
	public void Dispose() { Assert.Equal(0, Engine.Errors); }

	// ---- helpers ----

	/// <summary>A fresh run through the title into the start room, with a saved value set first.</summary>
	static PlayerMovement StartRoom(string key = null, int value = 0)
	{
		// The saved value is written between the two loads, so the start room reads it no matter
		// what the title did at its own startup.
		World.Reset();
		World.Load("Title");
		if (key != null) PlayerPrefs.SetInt(key, value);
		World.Load("StartRoom");
		// One frame lets the newly loaded objects start before the player is looked up by name.
		Engine.Frame();
		return Get<PlayerMovement>("Player");
	}

	/// <summary>
	/// Send, Get and TextOf expect the object to exist: GameObject.Find returns null otherwise, and
	/// the member access then throws a NullReferenceException.
	/// </summary>
	static void Send(string name, string method) { GameObject.Find(name).SendMessage(method); }
	/// <summary>
	/// GameObject.Find sees only active objects, so Shown is false for a deactivated object as well
	/// as for a missing one.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	static string TextOf(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// The name must match exactly, so clones are counted only when the "(Clone)" suffix is given;
	/// FindObjectsOfType skips inactive objects.
	/// </summary>
	static int Named(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
	/// <summary>
	/// Counts lines, not matches: "a\nrecording started twice: recording started" gives 1.
	/// </summary>
	static int Lines(string log, string text) { return log.Split('\n').Count(line => line.Contains(text)); }

	static void TakeWeapon()
	{
		// Standing at (3, 0) the player reaches the start room's weapon, and Action picks it up on
		// the next frame.
		World.Walk(3, 0);
		Engine.Press("Action");
		Engine.Frame();
		// Walking back to the origin means every later step starts from the same place.
		World.Walk(0, 0);
	}

	/// <summary>Walks onto a door or portal and waits out the fade.</summary>
	static void Enter(float x, float y)
	{
		World.Walk(x, y);
		// Callers read Application.loadedLevelName right after this, so 1.5 seconds must outlast
		// both the fade and the load it starts.
		Engine.Run(1.5f);
	}

	/// <summary>A creature of the dungeon floors at a place, its health set before it starts.</summary>
	static EnemyStuff Foe(string kind, float x, float y, int health)
	{
		// Health is written before any frame runs, so the foe's first update already sees the
		// value the test chose.
		EnemyStuff foe = UnityEngine.Object.Instantiate(Scenes.Enemy(kind), new Vector3(x, y, 0), Quaternion.identity).GetComponent<EnemyStuff>();
		foe.health = health;
		return foe;
	}

	// ---- title menu, sign-in ----

	[Fact]
	public void TitleMenuSubmitsTheSavedHighscoreShowsTheLeaderboardAndStartsTheGame()
	{
		World.Reset();
		World.Load("Title");
		PlayerPrefs.SetInt("Highscore", 4321);
		ScoreKeeper.score = 99;
		// The saved highscore 4321 and the run's score 99 differ, so the log shows which of them
		// the title's buttons submit and display.
		string log = World.Log(() => { Send("SubmitScoreButton", "SubmitScore"); Send("LeaderboardButton", "LeaderBoard"); });
		Assert.Contains("score submission successful!! :D", log);
		Assert.Contains("ScrungeonScores: 4321", log);
		// The trailing newline makes the check exact, so a longer number that begins with 99
		// cannot match it by mistake.
		Assert.DoesNotContain("ScrungeonScores: 99" + Environment.NewLine, log);

		Send("StartButton", "BeginGame");
		Engine.Frame();
		// Level index 1 is the start room, which the player and the dungeon door confirm.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("Player") && Shown("DungeonDoor"));
	}

	[Fact]
	public void SignInAuthenticatesAtStartLoadsAchievementsAndStaysAcrossLoads()
	{
		World.Reset();
		string log = World.Log(() => { World.Load("Title"); Engine.Frame(); });
		Assert.True(Social.localUser.authenticated);
		// Comparing positions checks order as well as presence: the achievements message must come
		// after the sign-in message.
		int signedIn = log.IndexOf("Authenticated, checking achievements");
		Assert.True(signedIn >= 0 && log.IndexOf("Error: no achievements found") > signedIn);
		World.Load("StartRoom");
		// The sign-in object is still found after the start room loads, so it is kept across scene
		// loads.
		Assert.True(Shown("GameCenter"));
	}

	// ---- start room ----

	[Fact]
	public void StartRoomDoorOpensOnlyToAnArmedPlayerAndLeadsToTheFirstFloor()
	{
		PlayerMovement player = StartRoom();
		// Level 7 is set before the door is used, so the later value of 1 shows the door sets the
		// level rather than adding to it.
		ScoreKeeper.level = 7;
		GameObject block = GameObject.Find("DoorBlock");
		Assert.True(block.activeSelf);
		// Without a weapon the door block stays up and the walk to (0, 6) leaves the scene
		// unchanged.
		Enter(0, 6);
		Assert.Equal("StartRoom", Application.loadedLevelName);

		TakeWeapon();
		Assert.True(player.hasWeapon && !block.activeSelf);
		// The log must show a recording start while the door is entered.
		Assert.Contains("Everyplay: recording started", World.Log(() => Enter(0, 6)));
		Assert.Equal("Dungeon 1", Application.loadedLevelName);
		Assert.Equal(1, ScoreKeeper.level);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	[InlineData(6, 5)]
	public void StartRoomShowsTheGearTierAndTheFloorPortalsOfTheBossesKilled(int bosses, int tier)
	{
		// One gear tier per boss kill, capped at 5: 0 kills give tier 1 and 6 kills still give 5.
		// Only the three items of that tier are shown.
		StartRoom("BossesKilled", bosses);
		for (int t = 1; t <= 5; t++)
			foreach (string slot in new[] { "Weapon", "Helmet", "Armor" })
				Assert.Equal(t == tier, Shown(slot + t));
		// One floor portal opens per tier above 1. For 2 bosses (tier 3) floors 10 and 19 are
		// shown, while 28 and 37 are not.
		int[] floors = { 10, 19, 28, 37 };
		for (int i = 0; i < floors.Length; i++)
			Assert.Equal(i < tier - 1, Shown("FloorPortal" + floors[i]));
	}

	[Fact]
	public void ShortcutPortalsOpenToAnArmedPlayerAndJumpToTheirFloorOrBoss()
	{
		// Two boss kills open the portals to floors 10 and 19, as the tier theory above shows.
		StartRoom("BossesKilled", 2);
		GameObject portal = GameObject.Find("FloorPortal19"), stairs = portal.transform.Find("StairBlock").gameObject;
		// Before the player has the weapon, the stairs block the portal and its collider is off,
		// so walking onto it does nothing.
		Assert.True(stairs.activeSelf && !portal.GetComponent<BoxCollider2D>().enabled);
		Enter(-3, 4);
		Assert.Equal("StartRoom", Application.loadedLevelName);

		TakeWeapon();
		Assert.True(!stairs.activeSelf && portal.GetComponent<BoxCollider2D>().enabled);
		Enter(-3, 4);
		// The portal sets the level to its floor, 19, which lies in Dungeon 3.
		Assert.Equal("Dungeon 3", Application.loadedLevelName);
		Assert.Equal(19, ScoreKeeper.level);

		StartRoom("BossesKilled", 2);
		TakeWeapon();
		// The boss skip at (-5, 4) leads to BossLevel002 with level 18, one below the floor 19
		// portal. Exactly one recording line is allowed, so a second start on this walk would
		// fail.
		Assert.Equal(1, Lines(World.Log(() => Enter(-5, 4)), "recording started"));	// BossSkip alone
		Assert.Equal("BossLevel002", Application.loadedLevelName);
		Assert.Equal(18, ScoreKeeper.level);
	}

	[Theory]
	[InlineData(3, "Dungeon 1")]
	[InlineData(12, "Dungeon 2")]
	[InlineData(21, "Dungeon 3")]
	[InlineData(30, "Dungeon 4")]
	[InlineData(39, "Dungeon 5")]
	public void StoreExitContinuesToTheNextFloorInItsArea(int level, string scene)
	{
		// A fresh start room comes first, so the store is loaded the way play reaches it.
		StartRoom();
		World.Load("Store");
		ScoreKeeper.level = level;
		Vector3 exit = GameObject.Find("StoreExit").transform.position;
		// The level is set after the store loads and before the exit is used. The cases are nine
		// levels apart and each one leads to the next dungeon scene as level + 1, e.g. 12 goes to
		// Dungeon 2 as level 13.
		Engine.Frame();
		Enter(exit.x, exit.y);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(level + 1, ScoreKeeper.level);
	}

	// ---- score and combo ----

	[Fact]
	public void KillsScoreTimesTheComboWhichDrainsAwayAndKeepsTheHighestCombo()
	{
		StartRoom();
		ScoreKeeper keeper = Get<ScoreKeeper>("ScoreKeeper");
		Assert.False(keeper.comboPanel.activeSelf);
		Foe("Screamer", -0.2f, -0.9f, 10);
		Foe("Screamer", 0.2f, -0.9f, 10);
		Engine.Frame();
		World.Attack(0, 0, 0.1f);
		// Both foes stand just below the player, so the one attack kills both: score 60 and a
		// combo of 2, with the outlined copy of the score matching.
		Assert.Equal("60", TextOf("ScoreAmount"));
		Assert.Equal("60", TextOf("ScoreAmountOL"));
		Assert.Equal("2", keeper.comboCountFill.text);
		Assert.True(keeper.comboPanel.activeSelf);
		Engine.Run(1);
		// After one second the combo slider has drained to between 64 and 72.
		Assert.InRange(ScoreKeeper.comboSlider.value, 64, 72);

		// By 3.5 seconds the slider is empty: the panel hides, the combo resets to 0, and its size
		// 2 becomes the highest combo. Its announcement is blank because 2 is below the first
		// tier.
		Engine.Run(2.5f);
		Assert.False(keeper.comboPanel.activeSelf);
		Assert.Equal(0, ScoreKeeper.comboAmount);
		Assert.Equal(2, PlayerPrefs.GetInt("HighestCombo"));
		Assert.Equal(" ", TextOf("ComboAnn_Fill"));
		// The static score is still 60 after the store loads.
		World.Load("Store");
		Engine.Frame();
		Assert.Equal("60", TextOf("ScoreAmount"));
	}

	[Theory]
	[InlineData(5, " ", null)]
	[InlineData(6, "NOT BAD", "NotBad")]
	[InlineData(15, "GOOD START", "GoodStart")]
	[InlineData(26, "KILLER", "Killer")]
	[InlineData(50, "DEVASTATING", "Devastating")]
	[InlineData(51, "YOU ARE A MURDERER", "YouAreAMurderer")]
	[InlineData(76, "ABSOLUTE GENOCIDE", "AbsoluteGenocide")]
	[InlineData(101, "WHAT'S LEFT TO KILL!?", "WhatsLeftToKill")]
	[InlineData(200, "YOU'RE INSANE", "YoureInsane")]
	[InlineData(201, "I'VE GOT NOTHING...", "IveGotNothing")]
	public void ComboEndAnnouncesItsSizeAndRaisesTheHighestComboOnly(int size, string words, string voice)
	{
		PlayerMovement player = StartRoom();
		PlayerPrefs.SetInt("HighestCombo", 50);
		ScoreKeeper.showComboPanel = true;
		// A combo of the given size with a slider value of 1 ends within the 0.1 seconds below.
		// The sizes sit on tier edges (5 and 6, 50 and 51, 200 and 201), so an off-by-one in a
		// bound fails a case.
		ScoreKeeper.comboAmount = size;
		ScoreKeeper.comboSlider.value = 1;
		Engine.Run(0.1f);
		// The fill and the outline text must always show the same words.
		Assert.Equal(words, TextOf("ComboAnn_Fill"));
		Assert.Equal(words, TextOf("ComboAnn_Outline"));
		AudioSource voiceLine = player.GetComponent<AudioSource>();
		// The voice plays on the player's AudioSource, and a blank announcement leaves it with no
		// clip and silent.
		Assert.Equal(voice, voiceLine.clip?.name);
		Assert.Equal(voice != null, voiceLine.isPlaying);
		// The saved best starts at 50, so only larger combos raise it: 76 saves 76, while 26
		// leaves 50.
		Assert.Equal(Math.Max(50, size), PlayerPrefs.GetInt("HighestCombo"));
	}

	// ---- relics and equipment ----

	[Fact]
	public void BloodRelicBoughtInTheStoreHealsThePlayerOnEveryKill()
	{
		PlayerMovement player = StartRoom();
		World.Load("Store");
		// The relic is taken from the store's own spawn list and marked as a shop item, so buying
		// it charges its price from the 1000 coins.
		GameObject relic = Get<storeItemGeneration>("StoreItems").itemsToSpawn.First(item => item.name == "BloodRelic");
		itemGenerator forSale = UnityEngine.Object.Instantiate(relic, player.transform.position, Quaternion.identity).GetComponent<itemGenerator>();
		forSale.shopItem = true;
		player.currentCoins = 1000;
		// A short run lets the player register standing on the item before Action is pressed.
		Engine.Run(0.1f);
		Engine.Press("Action");
		Engine.Frame();
		Assert.True(player.hasBloodRelic && player.accessoryRank == 1);
		Assert.Equal(1000 - forSale.price, player.currentCoins);

		// Health 50 leaves room to heal, and the single kill raises it to 54.
		player.health = 50;
		Foe("Screamer", 0, -0.9f, 10);
		Engine.Frame();
		World.Attack(0, 0, 0.1f);
		// The foe must be gone, so the heal comes from a kill and not only from a hit.
		Assert.Equal(0, Named("Screamer(Clone)"));
		Assert.Equal(54, player.health);
	}

	[Fact]
	public void DevilsOrbAndLegendsShieldCircleThePlayerTheOrbHitsFoesAndTheShieldStopsShots()
	{
		PlayerMovement player = StartRoom();
		player.devilsOrb.SetActive(true);
		player.legendsShield.SetActive(true);
		EnemyStuff foe = Foe("Screamer", -1.2f, 0, 100);
		string log = World.Log(() => Engine.Run(0.5f));
		// After 0.5 seconds the orb sits above the player and the shield to its upper left, within
		// a tolerance of one decimal place; the foe at (-1.2, 0) is still untouched.
		Assert.Equal(0, Vector3.Distance(player.devilsOrb.transform.position, new Vector3(0, 1.2f, 0)), 1);
		Assert.Equal(0, Vector3.Distance(player.legendsShield.transform.position, new Vector3(-1.04f, 0.6f, 0)), 1);
		Assert.Equal(100, foe.health);
		log += World.Log(() => Engine.Run(0.7f));
		// By 1.2 seconds the orb has struck with strength 3, taking 3 or 4 health depending on
		// frame timing.
		Assert.Contains("attack strength sent :  3", log);
		Assert.Contains(foe.health, new[] { 97, 96 });

		// A shot placed on the shield is gone within 0.05 seconds and the shield swells to 1.5. It
		// shrinks back to 1 within 0.1 seconds more, and the player's defense is unchanged.
		UnityEngine.Object.Instantiate(Scenes.Projectile("EnemyShot", false), player.legendsShield.transform.position, Quaternion.identity);
		Engine.Run(0.05f);
		Assert.Equal(0, Named("EnemyShot(Clone)"));
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), player.legendsShield.transform.localScale);
		Engine.Run(0.1f);
		Assert.Equal(Vector3.one, player.legendsShield.transform.localScale);
		Assert.Equal(player.totalDefense, player.currentDefense);
	}

	[Fact]
	public void BlueBotsEyeShootsTheFoeInRangeEveryTwoSecondsUntilItLeaves()
	{
		PlayerMovement player = StartRoom();
		player.blueBotsEye.SetActive(true);
		// The foe at (-2.5, 2.5) is in range: in 4.6 seconds the eye shoots twice, one shot about
		// every two seconds, each taking at most 12 health.
		EnemyStuff foe = Foe("Screamer", -2.5f, 2.5f, 100);
		string log = World.Log(() => Engine.Run(4.6f));
		Assert.Equal(2, Lines(log, "Force added"));
		Assert.InRange(foe.health, 100 - 2 * 12, 99);

		// canMove false keeps the foe from walking back, so the move to (-20, 20) takes it out of
		// range. The eye then clears its target and stops shooting.
		foe.canMove = false;
		foe.transform.position = new Vector3(-20, 20, 0);
		Engine.Run(0.1f);
		Assert.Null(player.blueBotsEye.GetComponent<blueBotsEye>().target);
		Assert.DoesNotContain("Force added", World.Log(() => Engine.Run(3)));
	}

	[Fact]
	public void SoulLauncherShowsItsPointsWhileHeldAndItsSeekingShotsBlastFoesButNotZwarmbees()
	{
		PlayerMovement player = StartRoom();
		Assert.False(Shown("LaunchPoint_R"));
		player.hasSoulLauncher = true;
		Engine.Frame();
		Assert.True(Shown("LaunchPoint_R") && Shown("LaunchPoint_L") && Shown("LaunchPoint_T"));

		// The Zwarmbee cannot move or shoot, yet three seconds pass with no soul shot, so the
		// launcher never targets that kind.
		EnemyStuff bee = Foe("Zwarmbee", 2.2f, 0, 1000);
		bee.canMove = false;
		bee.shootRange = 0;
		Engine.Run(3);
		Assert.Equal(0, Named("SoulShot(Clone)"));
		UnityEngine.Object.Destroy(bee.gameObject);

		// A Screamer at the same spot draws shots within 2.5 seconds. Two more seconds let them
		// land for at least half the player's total attack.
		EnemyStuff foe = Foe("Screamer", 2.2f, 0, 100);
		Engine.Run(2.5f);
		Assert.True(Named("SoulShot(Clone)") > 0);
		Engine.Run(2);
		// Clearing hasSoulLauncher hides the launch points again within a frame.
		Assert.True(foe.health <= 100 - player.totalAttack / 2);
		player.hasSoulLauncher = false;
		Engine.Frame();
		Assert.False(Shown("LaunchPoint_R"));
	}

	[Fact]
	public void FlameStepsBurnFoesStandingOnThemByRankAndHerosSockGuardsAgainstTheFloor()
	{
		PlayerMovement player = StartRoom();
		player.hasFlamestepRelic = true;
		player.accessoryRank = 3;
		// RightStep leaves a footprint at once. At rank 3 its strength is 20 plus a fifth of total
		// attack, with integer division.
		player.gameObject.SendMessage("RightStep");
		GameObject print = GameObject.Find("FlameStepFootPrint(Clone)");
		Engine.Frame();
		Assert.Equal(20 + player.totalAttack / 5, print.GetComponent<flameStepDamageVolume>().attackStrength);
		EnemyStuff foe = Foe("Screamer", print.transform.position.x, print.transform.position.y, 100);
		// The print burns nothing in its first 1.5 seconds. By 2.1 seconds the foe has lost 22 or
		// 33, the two totals that frame timing allows.
		Engine.Run(1.5f);
		Assert.Equal(100, foe.health);
		Engine.Run(0.6f);
		Assert.Contains(100 - foe.health, new[] { 22, 33 });

		// The dungeon's hazard row: damaging floor at (2, -6), slowing floor at (4, -6).
		World.Load("Dungeon 1");
		// While the sock is worn, 1.5 seconds on the damaging floor leave defense unchanged, and
		// the slowing floor does not slow.
		player.hasHerosSock = true;
		int defense = player.currentDefense;
		World.Walk(2, -6);
		Engine.Run(1.5f);
		World.Walk(4, -6);
		Assert.False(player.slowdown);
		Assert.Equal(defense, player.currentDefense);
		player.hasHerosSock = false;
		// Without the sock the slowing floor slows the player, and 1.1 seconds on the damaging
		// floor lower defense.
		World.Walk(4.1f, -6);
		Assert.True(player.slowdown);
		World.Walk(2, -6);
		Engine.Run(1.1f);
		Assert.True(player.currentDefense < defense);
	}

	[Fact]
	public void BossPowersHitFoesOnceTheFirstAtDoubleAndPopsChunksTheSecondAtHalfAndFreezesAndTheLaserFliesAtHalf()
	{
		PlayerMovement player = StartRoom();
		player.boss001Ability.SetActive(true);
		Engine.Frame();
		EnemyStuff foe = Foe("Screamer", 0.5f, 0, 200);
		UnityEngine.Object.Instantiate(Scenes.Chunk("HeadChunk").gameObject, new Vector3(-0.3f, 0, 0), Quaternion.identity);
		Engine.Run(0.1f);
		// The first power hits the foe at 0.5 once, for 20 or 30, and pops the head chunk at -0.3
		// into a single ChunkPop.
		Assert.Contains(200 - foe.health, new[] { 20, 30 });
		Assert.Equal(0, Named("HeadChunk(Clone)"));
		Assert.Equal(1, Named("ChunkPop(Clone)"));

		player.boss001Ability.SetActive(false);
		UnityEngine.Object.Destroy(foe.gameObject);
		player.boss002Ability.SetActive(true);
		// Away from the first foe's blood: any other trigger it meets halves the next first hit.
		World.Walk(10, -10);
		// The second power deals 5 or 7 and freezes the foe.
		foe = Foe("Screamer", 10.5f, -10, 200);
		Engine.Run(0.1f);
		Assert.Contains(200 - foe.health, new[] { 5, 7 });
		Assert.True(foe.frozen);
		player.boss002Ability.SetActive(false);
		World.Walk(0, 0);

		// A wall tagged "Wall" at x 9 lies past the foe at 5, so the laser fired right hits the
		// foe and is gone within three seconds. Damage is half the total attack, or one and a half
		// times that.
		Scenes.At(Scenes.Make("Wall", typeof(BoxCollider2D)), 9, 0).tag = "Wall";
		foe = Foe("Screamer", 5, 0, 200);
		foe.canMove = false;
		Assert.Contains("shoot laser right!", World.Log(() => { World.Attack(1, 0, 0.1f); Engine.Run(0.1f); }));
		Assert.Equal(1, Named("Laser(Clone)"));
		Engine.Run(3);
		Assert.Contains(200 - foe.health, new[] { player.totalAttack / 2, player.totalAttack / 2 * 3 / 2 });
		Assert.Equal(0, Named("Laser(Clone)"));

		// A boss arena is closed by outer walls: a laser fired there ends at one within seconds.
		World.Load("BossLevel002");
		// The laser is fired left across the arena and must be gone within three seconds.
		World.Attack(-1, 0, 0.2f);
		Assert.Equal(1, Named("Laser(Clone)"));
		Engine.Run(3);
		Assert.Equal(0, Named("Laser(Clone)"));
	}

	// ---- death and restart ----

	[Fact]
	public void DeathRestartKeepsFurthestLevelCoinsAndDeathsAndReturnsToTheStartRoom()
	{
		PlayerMovement player = StartRoom();
		ScoreKeeper.level = 5;
		ScoreKeeper.score = 300;
		player.totalCoins = 7;
		PlayerPrefs.SetInt("TotalCoins", 10);
		coinPickup.vacuumRange = 5;	// the magic magnet's
		// 100000 damage kills the player whatever its health and defense.
		player.PlayerHit(100000);
		Engine.Run(0.05f);
		Assert.True(player.isDead && Get<Button>("DeadRestartButton").interactable);
		// The screen command's log shows the restart button with its label once the player is
		// dead.
		Assert.Contains("DeadRestartButton: YOU DIED - RESTART", World.Log(() => Program.Command("screen")));

		// The restart adds the run's 7 coins to the saved 10, giving 17. It counts one death,
		// saves level 5 as the furthest, and resets the level to 1 and the score to 0.
		Send("DeathScreenControls", "RestartGame");
		Engine.Frame();
		Assert.Equal("StartRoom", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("FurthestDungeonLevel"));
		Assert.Equal(17, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerDeath"));
		Assert.Equal(1, ScoreKeeper.level);
		Assert.Equal(0, ScoreKeeper.score);
		Engine.Frame();
		// A second frame lets the new player spawn, and the test checks it is a different instance
		// from the dead one.
		Assert.NotSame(player, Get<PlayerMovement>("Player"));
		Assert.False(Get<PlayerMovement>("Player").isDead || Shown("DeadRestartButton"));
		// The magnet's range of 5 is back to 2.5 after the restart.
		Assert.Equal(2.5f, coinPickup.vacuumRange);
	}

	[Fact]
	public void RestartFromTheMenuReportsTheScoreAndNeverLowersTheFurthestLevel()
	{
		PlayerMovement player = StartRoom();
		// The saved furthest level 12 is above the run's 4, so the restart must leave it at 12.
		PlayerPrefs.SetInt("FurthestDungeonLevel", 12);
		ScoreKeeper.level = 4;
		ScoreKeeper.score = 2468;
		player.totalCoins = 3;
		// The restart is sent while paused, and timeScale must be back at 1 afterwards.
		Send("PauseZone", "Pause");
		Assert.Contains("score submission successful!! :D", World.Log(() => Send("UIEvents", "Restart")));
		Assert.Contains("ScrungeonScores: 2468", World.Log(() => Social.ShowLeaderboardUI()));
		Engine.Frame();
		Assert.Equal("StartRoom", Application.loadedLevelName);
		Assert.Equal(12, PlayerPrefs.GetInt("FurthestDungeonLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("TotalCoins"));
		// TotalCoins is 3, the run's coins added to nothing, and a restart from the menu counts no
		// death.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerDeath"));
		Assert.Equal(0, ScoreKeeper.score);
		Assert.Equal(1, Time.timeScale);

		ScoreKeeper.score = 1357;
		// The share buttons on the pause menu and the death screen both start sharing, and the
		// leaderboard shows the latest score.
		Assert.Contains("Everyplay: sharing", World.Log(() => Send("UIEvents", "EveryPlayScreen")));
		Assert.Contains("Everyplay: sharing", World.Log(() => Send("DeathScreenControls", "EveryPlayScreen")));
		Assert.Contains("ScrungeonScores: 1357", World.Log(() => Social.ShowLeaderboardUI()));
	}

	// ---- pause, options and map ----

	[Fact]
	public void PauseStopsTimeAndShowsTheMenuUntilPressedAgain()
	{
		PlayerMovement player = StartRoom();
		World.Walk(3, 0);
		GameObject rig = GameObject.Find("CF2-Rig");
		Canvas menu = Get<Canvas>("PlayerStatusCanvas");
		Toggle shake = Get<Toggle>("ShakeToggle");
		// Paused, Time.time stays still over a second of frames. The rig, the item info and the
		// map button hide, and the options become usable.
		Engine.Press("Pause");
		Engine.Frame();
		float time = Time.time;
		Engine.Run(1);
		Assert.Equal(time, Time.time);
		Assert.True(menu.enabled && shake.interactable);
		Assert.False(rig.activeSelf || Get<Canvas>("ItemInfoCanvas").enabled || Get<Button>("MiniMapButton").enabled);
		// Action while paused is ignored, so the weapon at (3, 0) is not taken.
		Engine.Press("Action");
		Engine.Frame();
		Assert.False(player.hasWeapon);

		// Pausing again through PauseZone restores time, hides the menu and brings the rig back.
		Send("PauseZone", "Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.enabled || shake.interactable);
		Assert.True(rig.activeSelf);
	}

	[Fact]
	public void OptionTogglesStoreSoundAndShakeAndShakeOffKeepsTheCameraStill()
	{
		StartRoom();
		Toggle sound = Get<Toggle>("SoundToggle"), shake = Get<Toggle>("ShakeToggle");
		GameObject camera = GameObject.Find("Main Camera");
		Assert.True(sound.isOn && shake.isOn);
		// A saved Sound of 1 means off: the toggle unchecks and the listener volume drops to 0. A
		// second press brings both back.
		Send("SoundToggle", "AudioToggle");
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.False(sound.isOn);
		Assert.Equal(0, AudioListener.volume);
		Send("SoundToggle", "AudioToggle");
		Engine.Frame();
		Assert.True(sound.isOn);
		Assert.Equal(1, AudioListener.volume);

		// With shake off, a death shake leaves the camera at its rest position (0, 0, -10), and
		// Shake is saved as 1.
		Send("ShakeToggle", "ShakeToggle");
		camera.SendMessage("DeathShake");
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("Shake"));
		Assert.False(shake.isOn || camera.GetComponent<cameraShake>().canShake);
		Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
		Send("ShakeToggle", "ShakeToggle");
		Engine.Frame();
		Assert.True(shake.isOn && camera.GetComponent<cameraShake>().canShake);
	}

	[Fact]
	public void FullscreenMapStopsTimeAndLocksPauseUntilClosedButNotWhilePausedOrDead()
	{
		PlayerMovement player = StartRoom();
		Camera mapCamera = Get<Camera>("MiniMap_Camera");
		miniMapButton map = Get<miniMapButton>("MiniMapButton");
		// The fullscreen map stops time, zooms the minimap camera out to 50, and disables pause
		// and the rig, so the Pause press that follows changes nothing.
		Engine.Press("ShowMap");
		Engine.Run(0.05f);
		Assert.True(map.showMap && map.fullscreenMap.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(50, mapCamera.orthographicSize);
		Assert.False(Get<Button>("PauseZone").enabled || Shown("CF2-Rig"));
		// Pause pressed while the map is open must not pause.
		Engine.Press("Pause");
		Engine.Frame();
		Assert.False(Get<pauseScript>("PauseZone").paused);

		Send("MiniMapButton", "ShowFullscreenMap");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(20, mapCamera.orthographicSize);
		Assert.True(!map.fullscreenMap.activeSelf && Shown("CF2-Rig"));

		// With the game paused, and later with the player dead, ShowMap is ignored.
		Send("PauseZone", "Pause");
		Engine.Press("ShowMap");
		Engine.Frame();
		Assert.False(map.showMap);
		Send("PauseZone", "Pause");
		player.PlayerHit(100000);
		Engine.Frame();
		Engine.Press("ShowMap");
		Engine.Frame();
		Assert.False(map.showMap);
	}

	// ---- camera, play time, debug buttons ----

	[Theory]
	[InlineData("Shake", 0.05f, 8)]
	[InlineData("EnvShake", 0.015f, 3)]
	[InlineData("CriticalShake", 0.075f, 15)]
	[InlineData("DeathShake", 0.085f, 22)]
	[InlineData("Boss001IntroShake", 0.085f, 85)]
	public void ShakesMoveTheCameraByTheirStrengthForTheirFramesThenSettle(string shake, float strength, int frames)
	{
		StartRoom();
		GameObject camera = GameObject.Find("Main Camera");
		Vector3 rest = new Vector3(0, 0, -10);
		camera.SendMessage(shake);
		float furthest = 0;
		// Each of the first frames - 1 frames must still have intensity above 0, so the shake
		// lasts at least that long.
		for (int i = 1; i < frames; i++)
		{
			Engine.Frame();
			furthest = Mathf.Max(furthest, Vector3.Distance(camera.transform.position, rest));
			Assert.True(camera.GetComponent<cameraShake>().shake_intensity > 0);
		}
		// The furthest offset must be above zero and at most the strength, e.g. Shake stays within
		// 0.05 over 7 frames.
		Assert.InRange(furthest, 0.0001f, strength);
		// After 0.03 more seconds the camera is exactly back at rest.
		Engine.Run(0.03f);
		Assert.Equal(rest, camera.transform.position);
	}

	[Fact]
	public void PlayTimeCountsSavedSecondsAndShowsDaysHoursMinutesSeconds()
	{
		// 90058 saved seconds plus three ticks give 90061 = 86400 + 3600 + 60 + 1, one day, one
		// hour, one minute and one second.
		StartRoom("TimePlayed", 90058);
		Engine.Run(3.01f);
		int saved = PlayerPrefs.GetInt("TimePlayed");
		Assert.Equal(90061, saved);
		// The text shows the total as the timer last read it, at most one tick behind the save.
		Assert.Contains(TextOf("PlayTime"), new[] { "1 : 1 : 1 : 1", "1 : 1 : 1 : 0" });
		// With timeScale 0 the saved time stops growing.
		Time.timeScale = 0;
		Engine.Run(2);
		Assert.Equal(saved, PlayerPrefs.GetInt("TimePlayed"));
	}

	[Fact]
	public void DebugButtonsAddBossKillsAndUpgradesRaiseTheFloorAndEraseTheSave()
	{
		World.Reset();
		World.Load("Title");
		// Four boss kills reach tier 5 and the floor 37 portal, and two move upgrades raise speed
		// by 0.1 in total over the base.
		for (int i = 0; i < 4; i++) Send("DebugButtons", "BossKilled");
		Send("DebugButtons", "AddMoveUpgrade");
		Send("DebugButtons", "AddMoveUpgrade");
		Send("StartButton", "BeginGame");
		Engine.Run(0.05f);
		PlayerMovement player = Get<PlayerMovement>("Player");
		Assert.True(Shown("Weapon5") && Shown("FloorPortal37"));
		// Speed is compared to three decimal places, allowing for float rounding.
		Assert.Equal(player.baseSpeed + 0.1f, player.speed, 3);
		Assert.Equal(2, PlayerPrefs.GetInt("BonusMoveCount"));

		// The pause menu's buttons: on a floor, the next floor is a deeper one.
		TakeWeapon();
		// The door leads to floor 1 and DungeonLevelUp raises it, so the exit from this floor
		// leads to floor 3.
		Enter(0, 6);
		Send("DebugButtons", "DungeonLevelUp");
		// Each nest gets a 100000-damage hit, and the short run that follows lets the exit appear.
		foreach (GameObject nest in GameObject.FindGameObjectsWithTag("EnemyNest")) nest.SendMessage("EnemyHit", 100000);
		Engine.Run(0.3f);
		Vector3 exit = GameObject.FindGameObjectWithTag("Exit").transform.position;
		Enter(exit.x, exit.y);
		Assert.Equal("Dungeon Floor 3", TextOf("DungeonFloor"));

		World.Reset();
		World.Load("Title");
		PlayerPrefs.SetInt("BossesKilled", 3);
		// Erase deletes every saved pref, so BossesKilled reads 0 again.
		Assert.Contains("Player prefs deleted", World.Log(() => Send("DebugButtons", "Erase")));
		Assert.Equal(0, PlayerPrefs.GetInt("BossesKilled"));
	}

	// ---- multiplayer player ----

	static PlayerMovement_MP Arena()
	{
		World.Reset();
		World.Load("Multiplayer");
		return Get<PlayerMovement_MP>("PlayerMP");
	}

	[Fact]
	public void MultiplayerPlayerTakesHitsAndHealsOnItsBarsDiesInSlowMotionAndReloads()
	{
		PlayerMovement_MP player = Arena();
		// Two hits take health from 100 to 60. The health bar follows, the sprite turns red and
		// the camera shakes, and the sprite is white again within 0.15 seconds.
		player.PlayerHit(); player.PlayerHit();
		Engine.Frame();
		Assert.Equal(60, player.health);
		Assert.Equal(60, Get<Slider>("HealthBar").value);
		Assert.Equal(Color.red, player.GetComponent<SpriteRenderer>().color);
		Assert.True(Get<cameraShake>("Main Camera").shake_intensity > 0);
		Engine.Run(0.15f);
		Assert.Equal(Color.white, player.GetComponent<SpriteRenderer>().color);
		// Five heals bring the health back to 100.
		for (int i = 0; i < 5; i++) player.PlayerHitHeal();
		Engine.Frame();
		Assert.Equal(100, player.health);

		ScoreKeeper.level = 6;
		// Five hits from full health kill the player. The held horizontal axis must not move it,
		// and the death logs exactly once.
		for (int i = 0; i < 5; i++) player.PlayerHit();
		Engine.SetAxis("Horizontal", 1);
		string log = World.Log(() => Engine.Frame());
		Assert.True(player.isDead && PlayerMovement_MP.playerDead);
		Assert.False(player.GetComponent<SpriteRenderer>().enabled || Get<SpriteRenderer>("Shadow").enabled);
		log += World.Log(() => Engine.Run(1.9f));
		// Death runs at a timeScale of 0.25 for about two seconds, then returns to 1.
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(0, player.transform.position.x);
		Assert.Equal(1, Lines(log, "player died!"));
		Engine.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		// Later the scene reloads with a new player at full health, level 1 and playerDead
		// cleared.
		Engine.Run(2.1f);
		Assert.NotSame(player, Get<PlayerMovement_MP>("PlayerMP"));
		Assert.Equal(100, Get<PlayerMovement_MP>("PlayerMP").health);
		Assert.Equal(1, ScoreKeeper.level);
		Assert.False(PlayerMovement_MP.playerDead);
	}

	[Fact]
	public void MultiplayerShieldDrainsStaminaHalvesSpeedAndLocksWhenEmptyUntilItsTimerEnds()
	{
		PlayerMovement_MP player = Arena();
		// Without the shield the player covers about 4.5 units in one second.
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.InRange(player.transform.position.x, 4.4f, 4.6f);

		// With the shield held right, only shield_R shows. Speed halves to about 2.25 a second,
		// and stamina drains about 25 a second while the bar follows it.
		Engine.SetAxis("Shield_Horizontal", 1);
		Engine.Frame();
		Assert.True(player.shield_R.activeSelf);
		Assert.False(player.shield_L.activeSelf || player.shield_U.activeSelf || player.shield_D.activeSelf);
		float x = player.transform.position.x;
		Engine.Run(1);
		Assert.InRange(player.transform.position.x - x, 2.2f, 2.3f);
		Assert.InRange(player.shieldStamina, 73, 77);
		Assert.Equal(player.shieldStamina, Get<Slider>("StaminaBar").value, 1);
		Image fill = Get<Image>("StaminaFill");
		Assert.Equal(Color.yellow, fill.color);

		// After about four seconds in all the stamina is empty, the shield drops and it cannot be
		// used again.
		Engine.Run(3.1f);
		Assert.False(player.canUseShield || player.shield_R.activeSelf);
		Engine.Frame();
		Assert.Equal(Color.red, fill.color);
		Assert.Equal(player.normalSpeed, player.speed);
		// The lock lasts about one second, after which the shield works again and takes the new
		// direction.
		Engine.Run(1);
		Assert.True(player.canUseShield);
		Engine.SetAxis("Shield_Horizontal", 0);
		Engine.SetAxis("Shield_Vertical", -1);
		Engine.Frame();
		Assert.True(player.shield_D.activeSelf && !player.shield_R.activeSelf);
		// Releasing the shield hides it, and five seconds refill stamina to 100.
		Engine.SetAxis("Shield_Vertical", 0);
		Engine.Frame();
		Assert.False(player.shieldActive || player.shield_D.activeSelf);
		Engine.Run(5);
		Assert.Equal(100, player.shieldStamina);
	}

	// ---- path agent ----

	[Fact]
	public void PathAgentFollowsThePathItAskedForAtStartAndIgnoresAFailedOne()
	{
		// The start room's agent, in the far corner at (-16, -8), asks its way to the player at (0, 0).
		Assert.Contains("Yay, we got a path back. Did it have an error? False", World.Log(() => StartRoom()));
		GameObject agent = GameObject.Find("PathAgent");
		// The player moves to (5, 5), but the agent keeps the path it asked for at start. After 2
		// seconds it is 4 to 4.5 units from its corner, on the line y = x / 2 toward the origin.
		World.Walk(5, 5);
		Engine.Run(2);
		Assert.InRange(Vector3.Distance(agent.transform.position, new Vector3(-16, -8, 0)), 4, 4.5f);
		Assert.Equal(0.5f, agent.transform.position.y / agent.transform.position.x, 3);

		// The path ends 3 units short of the origin.
		Assert.Contains("End Of Path Reached", World.Log(() => Engine.Run(6)));
		Vector3 end = agent.transform.position;
		Assert.Equal(3, end.magnitude, 1);

		// A path with error set is ignored, so the agent stays where its path ended.
		Pathfinding.Path failed = new Pathfinding.Path { error = true };
		failed.vectorPath.Add(new Vector3(-3, -10, 0));
		agent.SendMessage("OnPathComplete", failed);
		Engine.Run(1);
		Assert.Equal(end, agent.transform.position);
	}

	// ---- small parts ----

	[Fact]
	public void PointerSpinnerAndScrollerTurnAndMoveWithTime()
	{
		World.Reset();
		World.Load("Title");
		Engine.Run(1);
		// The backdrop's texture offset scrolls at 0.5 per second of Time.time.
		Assert.Equal(Time.time * 0.5f, Get<SpriteRenderer>("Backdrop").material.mainTextureOffset.x, 3);

		// The store's pointer below its exit, boss 2's shooter turning at 90 degrees a second.
		World.Load("StartRoom");
		World.Load("Store");
		Engine.Frame();
		GameObject pointer = GameObject.Find("ExitPointer");
		// The pointer's right axis first points up toward the exit.
		Assert.Equal(0, Vector3.Distance(pointer.transform.right, Vector3.up), 3);
		// Moved to (5, 5), the pointer turns its right axis left, so it keeps aiming at the exit
		// from wherever it stands.
		pointer.transform.position = new Vector3(5, 5, 0);
		Engine.Frame();
		Assert.Equal(0, Vector3.Distance(pointer.transform.right, new Vector3(-1, 0, 0)), 3);
		World.Load("BossLevel002");
		GameObject spinner = GameObject.Find("RadialShooter");
		Quaternion turn = spinner.transform.rotation;
		Engine.Run(1);
		// The rotation is compared with its starting value, to one decimal place.
		Assert.Equal(0, Vector3.Distance(Quaternion.Inverse(turn) * spinner.transform.right, Vector3.up), 1);
	}

	[Fact]
	public void KeptObjectsOutliveALoadDuplicatesGoThePlayerStandsOnTheSpawnPointAndPlatformItemsHide()
	{
		World.Reset();
		string log = World.Log(() => World.Load("Title"));
		// The title logs that the remote console server is off in release mode, and no touch hint
		// is shown.
		Assert.Contains("Console Pro Remote Server is disabled in release mode", log);
		Assert.False(Shown("TouchControlsHint"));
		PlayerMovement player = StartRoom();
		GameObject canvas = GameObject.Find("PlayerStatusCanvas");
		GameObject kept = GameObject.Find("ItemInfoCanvas");
		// A second PlayerStatusCanvas with playerUIKeep is destroyed within a frame. The == null
		// check uses Unity's equality for destroyed objects.
		GameObject copy = Scenes.Make("PlayerStatusCanvas", typeof(Canvas), typeof(playerUIKeep));
		Engine.Frame();
		Assert.True(copy == null);

		// The builder wraps the normal scene build and moves the spawn point, so the reload must
		// place the kept player at (2, -3) rather than where it walked.
		Engine.SceneBuilder = name =>
		{
			Scenes.Build(name);
			Get<spawnPlayer>("SpawnPoint").spawnPoint = new Vector3(2, -3, 0);
		};
		// The player, both canvases and the item info must be the same instances after the reload.
		World.Walk(5, 5);
		World.Load("StartRoom");
		Assert.Same(kept, GameObject.Find("ItemInfoCanvas"));
		Assert.Same(canvas, GameObject.Find("PlayerStatusCanvas"));
		Assert.Same(player, Get<PlayerMovement>("Player"));
		Assert.Equal(new Vector3(2, -3, 0), player.transform.position);
	}

	[Fact]
	public void RespawnHidesAndHoldsThePlayerUntilItEndsAndItsImpactShakesTheCamera()
	{
		PlayerMovement player = StartRoom();
		World.Load("Dungeon 1");
		Engine.Frame();
		GameObject rig = GameObject.Find("CF2-Rig");
		GameObject respawn = GameObject.Find("Respawn");
		respawn.SendMessage("BeginRespawn");
		Engine.SetAxis("Horizontal", 1);
		// During the respawn the player and rig are hidden, and the held axis leaves x at 0.
		Engine.Run(0.5f);
		Assert.True(player.respawning);
		Assert.False(player.GetComponent<SpriteRenderer>().enabled || rig.activeSelf);
		Assert.Equal(0, player.transform.position.x);
		// ImpactShake sets the camera's intensity to 0.015.
		respawn.SendMessage("ImpactShake");
		Assert.Equal(0.015f, Get<cameraShake>("Main Camera").shake_intensity);

		// EndRespawn shows the player and rig again, and the held axis now moves the player right.
		respawn.SendMessage("EndRespawn");
		Engine.Frame();
		Assert.False(player.respawning);
		Assert.True(player.GetComponent<SpriteRenderer>().enabled && rig.activeSelf);
		Assert.True(player.transform.position.x > 0);
	}

	[Fact]
	public void OuterWallOnTheRightIsMarkedWhileTouchedAndTheHowToCanvasGoesAfterItsTime()
	{
		PlayerMovement player = StartRoom();
		// A wall tagged OuterWall at x 1.5 touches the player and sets outerWallOnRight. Moved to
		// -1.5, it clears the flag.
		GameObject wall = Scenes.At(Scenes.Make("OuterWall", typeof(BoxCollider2D)), 1.5f, 0);
		wall.tag = "OuterWall";
		Engine.Run(0.1f);
		Assert.True(player.outerWallOnRight);
		wall.transform.position = new Vector3(-1.5f, 0, 0);
		Engine.Run(0.1f);
		Assert.False(player.outerWallOnRight);

		GameObject howTo = GameObject.Find("HowToUsePower_Canvas");
		howToCanvasScript timer = howTo.GetComponent<howToCanvasScript>();
		// The how-to canvas outlives its time limit until beginTimer is set.
		Engine.Run(timer.timeLimit + 1);
		Assert.True(howTo != null);
		// Once the timer starts, the canvas is still there 0.1 seconds before timeLimit and gone
		// 0.1 seconds after. The null checks use Unity's equality for destroyed objects.
		timer.beginTimer = true;
		Engine.Run(timer.timeLimit - 0.1f);
		Assert.True(howTo != null);
		Engine.Run(0.2f);
		Assert.True(howTo == null);
	}
}
