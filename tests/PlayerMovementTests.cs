/*
 * Tests for the player component, run through an engine loop that is advanced by simulated time or
 * single frames. Each test starts from StartRoom, which builds the start room and walks the player
 * to a clear spot. Helpers then place triggers or items at the player's feet, press buttons or set
 * axes, and measure how far the player moves along x. Saved bonuses live in PlayerPrefs, so tests
 * set them before a frame reads them and then check them afterwards. Most tests end by checking
 * that the engine logged no errors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player through the engine loop, in the start room as the scene builder makes it.
public class PlayerMovementTests
{
	/// <summary>A fresh run in the start room, the player moved away from the room's items.</summary>
	static PlayerMovement StartRoom()
	{
		PlayerMovement player = World.StartRoom();
		// The walk to (50, 50) happens before any test trigger exists, so the room's own items
		// cannot overlap the player and fire on Action.
		World.Walk(50, 50);
		return player;
	}

	/// <summary>A trigger of the given script at the player's feet.</summary>
	static T Ground<T>(PlayerMovement player, string name) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		// Placing the object at the player's position makes its trigger overlap the player's
		// collider, so the contact callbacks run on the next physics step.
		go.transform.position = player.transform.position;
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}

	/// <summary>An item as the floors and the store drop it, at the player's feet.</summary>
	static itemGenerator Item(PlayerMovement player, Action<itemGenerator> kind)
	{
		GameObject go = new GameObject("Item");
		go.transform.position = player.transform.position;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Animator>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		itemGenerator item = go.AddComponent<itemGenerator>();
		// The caller's setup runs before the engine steps, so the item's first update sees the
		// chosen slot, rarity and stats.
		kind(item);
		// A short run lets the new trigger register its overlap with the player, so a Take right
		// after this finds the item in reach.
		Engine.Run(0.05f);
		return item;
	}

	/// <summary>
	/// Presses Action for exactly one frame, which is how the player picks up whatever item it is
	/// standing in.
	/// </summary>
	static void Take()
	{
		Engine.Press("Action");
		Engine.Frame();
	}

	/// <summary>
	/// Measures only the x displacement over the given time, so vertical input changes nothing in
	/// the result.
	/// </summary>
	static float Moved(PlayerMovement player, float seconds)
	{
		float x = player.transform.position.x;
		Engine.Run(seconds);
		return player.transform.position.x - x;
	}

	[Fact]
	public void TotalsAddBaseSlotsPassivesAndSavedBonusesWithinClampsAndDefenceRegains()
	{
		PlayerMovement p = StartRoom();
		Assert.Equal(p.baseMaxHealth, p.health);
		Assert.Equal(p.baseDefense, p.currentDefense);

		// The slot values are powers of two, so each sum shows which sources were added. Health is
		// 1+2+4+8+16 = 31, and the saved 32 makes 63. Attack is 31 + 64 = 95. Defense is 31 + 128
		// = 159.
		p.weaponHealth = 1; p.helmHealth = 2; p.armorHealth = 4; p.accHealth = 8; p.passHealth = 16;
		p.weaponAttack = 1; p.helmAttack = 2; p.armorAttack = 4; p.accAttack = 8; p.passAttack = 16;
		p.weaponDefense = 1; p.helmDefense = 2; p.armorDefense = 4; p.accDefense = 8; p.passDefense = 16;
		// Speeds add up to 0.1+0.2-0.1+0.2+0.3 = 0.7, and the saved 0.5 makes 1.2. The negative
		// armor value shows that a slot can subtract.
		p.weaponSpeed = 0.1f; p.helmSpeed = 0.2f; p.armorSpeed = -0.1f; p.accSpeed = 0.2f; p.passSpeed = 0.3f;
		PlayerPrefs.SetInt("BonusHealth", 32);
		PlayerPrefs.SetInt("BonusAttack", 64);
		PlayerPrefs.SetInt("BonusDefense", 128);
		PlayerPrefs.SetFloat("BonusMove", 0.5f);
		// Health and defense are set far above any total, so the asserts after the frame show that
		// both are clamped down to their totals.
		p.health = 10000;
		p.currentDefense = 10000;
		Engine.Frame();
		Assert.Equal(p.baseMaxHealth + 63, p.totalMaxHealth);
		Assert.Equal(p.baseAttack + 95, p.totalAttack);
		Assert.Equal(p.baseDefense + 159, p.totalDefense);
		Assert.Equal(p.baseSpeed + 1.2f, p.speed, 3);
		Assert.Equal(p.criticalHitChance, p.totalCriticalHitChance);
		Assert.Equal(p.totalMaxHealth, p.health);
		Assert.Equal(p.totalDefense, p.currentDefense);

		// 12 a second: about 12 points back in one second, none past the total.
		p.passDefRegenSpeed = 12;
		// Starting from zero makes the regain over one second directly readable, and 30 more
		// seconds is long enough to reach the cap and stay there.
		p.currentDefense = 0;
		Engine.Run(1);
		Assert.InRange(p.currentDefense, 11, 12);
		Engine.Run(30);
		Assert.Equal(p.totalDefense, p.currentDefense);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void MovesAtItsSpeedHalvedOnSlowGroundAndStopsWhileFrozenLeavingOrRespawning()
	{
		PlayerMovement p = StartRoom();
		Animator anim = p.GetComponent<Animator>();
		Engine.SetAxis("Horizontal", 1);
		Engine.SetAxis("Vertical", 1);
		// With both axes at 1 the move is diagonal. The x component over 0.5 s is speed × 0.5 /
		// √2, which is where the speed is normalised.
		float step = p.speed * 0.5f / (float)Math.Sqrt(2);
		Assert.InRange(Moved(p, 0.5f), step * 0.95f, step * 1.05f);
		Assert.True(anim.GetBool("isWalking"));
		Assert.Equal(1, anim.GetFloat("x"));

		Engine.SetAxis("Vertical", 0);
		speedSlow mud = Ground<speedSlow>(p, "Mud");
		// The mud is enlarged so the player stays inside it for the whole measured run instead of
		// leaving its trigger.
		mud.GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
		Engine.Run(0.1f);
		Assert.True(p.slowdown);
		// Half speed for 0.5 s gives 0.25 × speed in x, and the 0.24 to 0.26 range allows for
		// frame timing.
		Assert.InRange(Moved(p, 0.5f), p.speed * 0.24f, p.speed * 0.26f);
		UnityEngine.Object.Destroy(mud.gameObject);

		// The ice spray sends PlayerFrozen: still for a while, then on again.
		Ground<iceSprayCollider>(p, "IceSpray");
		Engine.Run(0.1f);
		Assert.True(p.frozen);
		Assert.Equal(0, Moved(p, 1));
		Assert.False(anim.GetBool("isWalking"));
		// After waiting out frozenTime, full speed resumes, so 0.5 s covers about half the speed
		// in x.
		Engine.Run(p.frozenTime);
		Assert.InRange(Moved(p, 0.5f), p.speed * 0.45f, p.speed * 0.55f);

		p.respawning = true;
		Assert.Equal(0, Moved(p, 0.5f));
		p.respawning = false;

		// A portal sets levelExit; the next scene load lets the player walk again.
		p.levelExit = true;
		Assert.Equal(0, Moved(p, 0.5f));
		// Loading a scene must clear levelExit; otherwise the player would stay stuck after every
		// portal.
		Application.LoadLevel(1);
		Engine.Frame();
		Assert.False(p.levelExit);
		Assert.True(Moved(p, 0.5f) > 0);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void BloodUnderfootMarksTheStepsOnlyWhileStandingInIt()
	{
		PlayerMovement p = StartRoom();
		groundBloodSplat blood = Ground<groundBloodSplat>(p, "Blood");
		Engine.Run(0.1f);
		Assert.True(p.steppedInBlood);
		// The footstep message is sent by hand in place of an animation event, so the footprint
		// check does not depend on animation timing.
		p.gameObject.SendMessage("RightStep");
		Assert.NotNull(GameObject.Find("BloodyFootprint(Clone)"));

		// Moving the blood 5 units away ends the overlap, and the flag must drop as the player
		// leaves.
		blood.transform.position = p.transform.position + new Vector3(5, 0, 0);
		Engine.Run(0.1f);
		Assert.False(p.steppedInBlood);
	}

	[Fact]
	public void AttackSwitchesOnTheVolumeFacingTheLastMoveLongEnoughForItsLaser()
	{
		PlayerMovement p = StartRoom();
		GameObject[] volumes = { p.attackUp, p.attackDown, p.attackLeft, p.attackRight };
		foreach (GameObject volume in volumes)
		{
			playerAttackVolume attack = volume.GetComponent<playerAttackVolume>();
			attack.canFireLaser = true;
			attack.laserProjectile = Engine.Prefab("Laser" + volume.name);
		}
		// A single frame of left input followed by none leaves the facing set to left, which the
		// attack then uses.
		Engine.SetAxis("Horizontal", -1);
		Engine.Frame();
		Engine.SetAxis("Horizontal", 0);
		Engine.Frame();

		Engine.Press("Attack");
		Engine.Frame();
		foreach (GameObject volume in volumes)
			Assert.Equal(volume == p.attackLeft, volume.GetComponent<BoxCollider2D>().enabled);
		// At 0.15 s only the left volume's laser has spawned. The down volume, though able to
		// fire, was never enabled.
		Engine.Run(0.15f);
		Assert.NotNull(GameObject.Find("LaserAttackLeft(Clone)"));
		Assert.Null(GameObject.Find("LaserAttackDown(Clone)"));
		// By 0.35 s in total the left volume has switched off again.
		Engine.Run(0.2f);
		Assert.False(p.attackLeft.GetComponent<BoxCollider2D>().enabled);

		Engine.SetAxis("Vertical", 1);
		Engine.Frame();
		Engine.Press("Attack");
		Engine.Frame();
		Assert.True(p.attackUp.GetComponent<BoxCollider2D>().enabled);
		Assert.False(p.attackLeft.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void HitsTakeDefenceFirstThenHealthWithAFlashAndAShake()
	{
		PlayerMovement p = StartRoom();
		int health = p.health, defense = p.currentDefense;
		groundDamage spikes = Ground<groundDamage>(p, "Spikes");
		spikes.permanentFloorDamage = true;
		spikes.timeLimit = 100;
		spikes.canDamage = true;
		// The strength exceeds the current defense by exactly 15, so defense drops to 0 and 15
		// passes through to health.
		spikes.attackStrength = defense + 15;
		Engine.Run(0.1f);
		Assert.Equal(0, p.currentDefense);
		Assert.Equal(health - 15, p.health);
		Assert.Equal(Color.red, p.GetComponent<SpriteRenderer>().color);
		Assert.True(GameObject.Find("Main Camera").GetComponent<cameraShake>().shake_intensity > 0);
		Engine.Run(0.15f);
		Assert.Equal(Color.white, p.GetComponent<SpriteRenderer>().color);

		p.currentDefense = 10;
		// A hit smaller than the defense is absorbed completely: 10 − 4 = 6, and health stays
		// unchanged.
		p.PlayerHit(4);
		Assert.Equal(6, p.currentDefense);
		Assert.Equal(health - 15, p.health);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void DeathShowsTheDeathScreenKeepsTheHigherHighscoreAndEndsHitsAndMoves()
	{
		PlayerMovement p = StartRoom();
		PlayerPrefs.SetInt("Highscore", 300);
		ScoreKeeper.score = 500;
		// The hit overshoots everything by 50, yet health ends at 0, not below.
		p.PlayerHit(p.currentDefense + p.health + 50);
		Engine.Frame();
		Engine.Frame();
		Assert.True(p.isDead);
		Assert.Equal(0, p.health);
		// The score of 500 beats the saved 300, so it replaces the saved value.
		Assert.Equal(500, PlayerPrefs.GetInt("Highscore"));
		Assert.True(p.deathScreen.activeInHierarchy);
		Assert.True(GameObject.Find("DeadRestartButton").GetComponent<Button>().interactable);

		p.currentDefense = 5;
		// Once dead, the player ignores hits, so defense stays at 5.
		p.PlayerHit(3);
		Assert.Equal(5, p.currentDefense);
		Engine.SetAxis("Horizontal", 1);
		Assert.Equal(0, Moved(p, 0.5f));
		Engine.SetAxis("Horizontal", 0);

		// Restart: a new player for a new run, whose lower score leaves the Highscore as it is.
		GameObject.Find("DeathScreenControls").SendMessage("RestartGame");
		Engine.Frame();
		Engine.Frame();
		PlayerMovement next = GameObject.Find("Player").GetComponent<PlayerMovement>();
		Assert.NotSame(p, next);
		Assert.False(next.isDead);
		Assert.Equal(next.totalMaxHealth, next.health);
		ScoreKeeper.score = 100;
		// The second run scores 100, below the saved 500, so the saved value is kept.
		next.PlayerHit(next.currentDefense + next.health);
		Engine.Frame();
		Assert.True(next.isDead);
		Assert.Equal(500, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ActionInAnItemsTriggerTakesItIntoItsSlotOrPower()
	{
		PlayerMovement p = StartRoom();
		itemGenerator mace = Item(p, i => { i.weapon = i.mace = i.common = true; i.health = 5; i.attack = 40; i.moveSpeed = 0.25f; i.defense = 3; });
		// The item is first placed 5 units away, so Action does nothing. Only after it is moved
		// back under the player does the take succeed.
		mace.transform.position = p.transform.position + new Vector3(5, 0, 0);
		Engine.Run(0.05f);
		Take();
		Assert.False(p.hasWeapon);
		mace.transform.position = p.transform.position;
		Engine.Run(0.05f);
		Take();
		Assert.True(p.hasWeapon);
		Assert.Equal((5, 40, 0.25f, 3), (p.weaponHealth, p.weaponAttack, p.weaponSpeed, p.weaponDefense));
		Assert.Null(GameObject.Find("Item"));

		Item(p, i => { i.accessory = i.rare = i.bloodRelic = i.herosSock = true; i.attack = 7; });
		Take();
		// The test expects rank 3 for a rare accessory. Its blood relic and hero's sock flags
		// carry over to the player.
		Assert.Equal((3, 7, true, true, false), (p.accessoryRank, p.accAttack, p.hasBloodRelic, p.hasHerosSock, p.hasSoulLauncher));
		Item(p, i => { i.accessory = i.stupid = i.soulLauncher = true; });
		Take();
		// Taking a second accessory replaces the first: the earlier attack and flags are cleared,
		// and a stupid accessory gives rank 6.
		Assert.Equal((6, 0, false, false, true), (p.accessoryRank, p.accAttack, p.hasBloodRelic, p.hasHerosSock, p.hasSoulLauncher));

		p.cloverBonus = 15;
		Item(p, i => { i.accessory = i.common = i.goofyClover = i.devilsOrb = true; });
		Take();
		Engine.Frame();
		// Critical chance is raised by exactly the clover bonus of 15, and only after the next
		// frame recomputes totals.
		Assert.Equal(p.criticalHitChance + 15, p.totalCriticalHitChance);
		Assert.True(p.devilsOrb.activeSelf);

		Item(p, i => { i.accessory = i.bossPower = i.boss002Ability = true; });
		Take();
		Assert.True(p.boss002Ability.activeSelf);
		Assert.False(p.boss001Ability.activeSelf);
		Assert.Equal(1, p.accessoryRank);
		Assert.True(GameObject.Find("HowToUsePower_Canvas").GetComponent<Canvas>().enabled);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void StoreItemsNeedTheirPriceInCoinsAndUpgradesRaiseTheSavedBonuses()
	{
		PlayerMovement p = StartRoom();
		itemGenerator mace = Item(p, i => { i.weapon = i.mace = i.common = i.shopItem = true; i.attack = 40; i.price = 100; });
		p.currentCoins = 99;
		Take();
		// 99 coins are one short of the price of 100, so nothing changes and the item stays in
		// place.
		Assert.Equal((99, false, 0), (p.currentCoins, p.hasWeapon, p.weaponAttack));
		Assert.NotNull(GameObject.Find("Item"));
		Assert.Equal(Color.grey, mace.GetComponent<SpriteRenderer>().color);
		Engine.Run(1.05f);
		Assert.Equal(Color.white, mace.GetComponent<SpriteRenderer>().color);
		p.currentCoins = 130;
		Take();
		// With 130 coins the purchase goes through: 130 − 100 = 30 remain.
		Assert.Equal((30, true, 40), (p.currentCoins, p.hasWeapon, p.weaponAttack));

		int maxHealth = p.totalMaxHealth;
		Item(p, i => { i.accessory = i.bonusUpgrade = i.bonusHealth = true; i.health = 10; });
		Take();
		Item(p, i => { i.accessory = i.bonusUpgrade = i.bonusMove = true; i.moveSpeed = 0.05f; });
		Take();
		Assert.Equal(10, PlayerPrefs.GetInt("BonusHealth"));
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("BonusMove"));
		Assert.Equal(1, PlayerPrefs.GetInt("BonusMoveCount"));
		Assert.Equal(maxHealth + 10, p.totalMaxHealth);
		// Bonus upgrades are written to PlayerPrefs rather than held as an accessory, so the rank
		// stays 0.
		Assert.Equal(0, p.accessoryRank);

		p.health = 1;
		p.currentDefense = 0;
		Item(p, i => { i.accessory = i.bonusUpgrade = i.fullHeal = true; });
		Take();
		Assert.Equal((p.totalMaxHealth, p.totalDefense), (p.health, p.currentDefense));
		Assert.Equal(0, Engine.Errors);
	}
}
