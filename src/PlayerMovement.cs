using UnityEngine;
using System.Collections;

/// <summary>
/// The player: stats from the base, the gear slots, the passives and the saved bonuses; moving,
/// attacking through the four attack volumes, taking hits, dying and taking items. Kept across
/// scene loads, one instance.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	public static PlayerMovement instance = null;

	//base stats, set by the scene
	public int baseMaxHealth;
	public int baseAttack;
	public int baseDefense;
	public float baseSpeed;
	public int cloverBonus;

	//objects of the player, set by the scene
	public GameObject attackUp;
	public GameObject attackDown;
	public GameObject attackLeft;
	public GameObject attackRight;
	public GameObject devilsOrb;
	public GameObject blueBotsEye;
	public GameObject legendsShield;
	public GameObject boss001Ability;
	public GameObject boss002Ability;
	public GameObject boss003Ability;
	public GameObject boss004Ability;
	public GameObject deathScreen;

	public int health;
	public int totalMaxHealth;
	public int totalAttack;
	public int totalDefense;
	public int currentDefense;
	public int criticalHitChance;
	public int totalCriticalHitChance;
	public float speed;

	//equipment slots
	public int weaponHealth;
	public int weaponAttack;
	public float weaponSpeed;
	public int weaponDefense;
	public int helmHealth;
	public int helmAttack;
	public float helmSpeed;
	public int helmDefense;
	public int armorHealth;
	public int armorAttack;
	public float armorSpeed;
	public int armorDefense;
	public int accHealth;
	public int accAttack;
	public float accSpeed;
	public int accDefense;
	public int accessoryRank;

	//passives
	public int passHealth;
	public int passAttack;
	public int passDefense;
	public float passSpeed;
	public float passDefRegenSpeed;

	//coins
	public int currentCoins;
	public int totalCoins;

	//flags
	public bool isDead;
	public bool hasWeapon;
	public bool levelExit;
	public bool respawning;
	public bool slowdown;
	public bool frozen;
	public bool steppedInBlood;
	public bool outerWallOnRight;
	public bool hasBloodRelic;
	public bool hasFlamestepRelic;
	public bool hasHerosSock;
	public bool hasSoulLauncher;
	public bool hasGoofyClover;

	//timings
	public float attackTime = 0.2f;
	public float frozenTime = 1.5f;

	public Animator anim;
	//the item whose trigger the player is in
	public itemGenerator itemInRange;
	//last move direction, picks the attack volume
	public Vector2 facing = new Vector2(0, -1);

	//defence regained but not yet a whole point
	private float defenseRegen;

	/// <summary>
	/// Keeps the first instance across scene loads and destroys later duplicates.
	/// </summary>
	void Awake () {

		if (instance == null) {

			instance = this;

		} else if (instance != this) {

			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		anim = GetComponent<Animator>();
		coinPickup.vacuumRange = 2.5f; //a new run has no magnet

		UpdateStats();
		health = totalMaxHealth;
		currentDefense = totalDefense;
	}

	//portals set levelExit; the new floor lets the player move again
	void OnLevelWasLoaded () {
		levelExit = false;
	}

	/// <summary>
	/// Cleared before the physics step, so only the blood splats touched in this step set it again.
	/// </summary>
	void FixedUpdate () {
		steppedInBlood = false;
	}

	void UpdateStats () {
		totalMaxHealth = baseMaxHealth + weaponHealth + helmHealth + armorHealth + accHealth + passHealth + PlayerPrefs.GetInt("BonusHealth");
		totalAttack = baseAttack + weaponAttack + helmAttack + armorAttack + accAttack + passAttack + PlayerPrefs.GetInt("BonusAttack");
		totalDefense = baseDefense + weaponDefense + helmDefense + armorDefense + accDefense + passDefense + PlayerPrefs.GetInt("BonusDefense");
		speed = baseSpeed + weaponSpeed + helmSpeed + armorSpeed + accSpeed + passSpeed + PlayerPrefs.GetFloat("BonusMove");

		// The roll crits at or below this value, so the clover raises it.
		totalCriticalHitChance = criticalHitChance;
		if (hasGoofyClover) {
			totalCriticalHitChance = criticalHitChance + cloverBonus;
		}
	}

	void Update () {

		UpdateStats();

		//defence regen, whole points only
		if (currentDefense < totalDefense) {
			defenseRegen += passDefRegenSpeed * Time.deltaTime;
			int regained = (int)defenseRegen;
			currentDefense += regained;
			defenseRegen -= regained;
		} else {
			defenseRegen = 0;
		}

		if (health > totalMaxHealth) {
			health = totalMaxHealth;
		}
		if (currentDefense > totalDefense) {
			currentDefense = totalDefense;
		}

		//player dies
		if (health <= 0 && !isDead) {
			Die();
		}

		if (isDead) {
			anim.SetBool("isWalking", false);
			return;
		}

		if (!levelExit && !respawning && !frozen) {
			var x = ControlFreak2.CF2Input.GetAxisRaw("Horizontal");
			var y = ControlFreak2.CF2Input.GetAxisRaw("Vertical");

			var moving = Mathf.Abs(x) + Mathf.Abs(y) > 0;

			anim.SetBool("isWalking", moving);

			if (moving) {
				anim.SetFloat("x", x);
				anim.SetFloat("y", y);
				facing = new Vector2(x, y);
				float moveSpeed = speed;
				if (slowdown) {
					moveSpeed = speed * 0.5f;
				}
				transform.position += (new Vector3(x, y, 0)).normalized * moveSpeed * Time.deltaTime;
			}
		} else {
			anim.SetBool("isWalking", false);
		}

		if (ControlFreak2.CF2Input.GetButtonDown("Attack")) {
			StartCoroutine(Attack(FacingVolume()));
		}

		if (ControlFreak2.CF2Input.GetButtonDown("Action") && itemInRange != null) {
			TakeItem(itemInRange);
		}
	}

	GameObject FacingVolume () {
		if (Mathf.Abs(facing.x) >= Mathf.Abs(facing.y)) {
			if (facing.x > 0) {
				return attackRight;
			}
			return attackLeft;
		}
		if (facing.y > 0) {
			return attackUp;
		}
		return attackDown;
	}

	/// <summary>
	/// The collider stays on longer than the 0.1 s after which playerAttackVolume checks it for a
	/// laser shot.
	/// </summary>
	IEnumerator Attack (GameObject volume) {
		BoxCollider2D box = volume.GetComponent<BoxCollider2D>();
		box.enabled = true;
		yield return new WaitForSeconds(attackTime);
		box.enabled = false;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.GetComponent<itemGenerator>() != null) {
			itemInRange = other.GetComponent<itemGenerator>();
		}
	}

	void OnTriggerExit2D (Collider2D other) {
		if (itemInRange != null && other.gameObject == itemInRange.gameObject) {
			itemInRange = null;
		}
	}

	void TakeItem (itemGenerator item) {

		// A shop item needs enough coins; otherwise it blinks.
		if (item.shopItem) {
			if (currentCoins < item.price) {
				item.StartCoroutine("Blink");
				return;
			}
			currentCoins -= item.price;
		}

		if (item.weapon) {
			weaponHealth = item.health;
			weaponAttack = item.attack;
			weaponSpeed = item.moveSpeed;
			weaponDefense = item.defense;
			hasWeapon = true;
		}
		if (item.helmet) {
			helmHealth = item.health;
			helmAttack = item.attack;
			helmSpeed = item.moveSpeed;
			helmDefense = item.defense;
		}
		if (item.armor) {
			armorHealth = item.health;
			armorAttack = item.attack;
			armorSpeed = item.moveSpeed;
			armorDefense = item.defense;
		}

		// Boss powers and bonus upgrades carry the accessory flag too, but fill no slot.
		if (item.accessory && !item.bossPower && !item.bonusUpgrade) {
			accHealth = item.health;
			accAttack = item.attack;
			accSpeed = item.moveSpeed;
			accDefense = item.defense;
			if (item.common) {
				accessoryRank = 1;
			}
			if (item.uncommon) {
				accessoryRank = 2;
			}
			if (item.rare) {
				accessoryRank = 3;
			}
			if (item.epic) {
				accessoryRank = 4;
			}
			if (item.legendary) {
				accessoryRank = 5;
			}
			if (item.stupid) {
				accessoryRank = 6;
			}
			hasBloodRelic = item.bloodRelic;
			hasFlamestepRelic = item.flamestepRelic;
			hasHerosSock = item.herosSock;
			hasSoulLauncher = item.soulLauncher;
		}

		if (item.devilsOrb) {
			devilsOrb.SetActive(true);
		}
		if (item.blueBotsEye) {
			blueBotsEye.SetActive(true);
		}
		if (item.legendsShield) {
			legendsShield.SetActive(true);
		}
		if (item.magicMagnet) {
			// Twice the 2.5 default.
			coinPickup.vacuumRange = 5f;
		}
		if (item.goofyClover) {
			hasGoofyClover = true;
		}

		if (item.bonusUpgrade) {
			if (item.bonusHealth) {
				PlayerPrefs.SetInt("BonusHealth", PlayerPrefs.GetInt("BonusHealth") + item.health);
			}
			if (item.bonusAttack) {
				PlayerPrefs.SetInt("BonusAttack", PlayerPrefs.GetInt("BonusAttack") + item.attack);
			}
			if (item.bonusDefense) {
				PlayerPrefs.SetInt("BonusDefense", PlayerPrefs.GetInt("BonusDefense") + item.defense);
			}
			if (item.bonusMove) {
				PlayerPrefs.SetFloat("BonusMove", PlayerPrefs.GetFloat("BonusMove") + item.moveSpeed);
				PlayerPrefs.SetInt("BonusMoveCount", PlayerPrefs.GetInt("BonusMoveCount") + 1);
			}
			if (item.fullHeal) {
				UpdateStats();
				health = totalMaxHealth;
				currentDefense = totalDefense;
			}
		}

		if (item.bossPower) {
			if (item.boss001Ability) {
				boss001Ability.SetActive(true);
			}
			if (item.boss002Ability) {
				boss002Ability.SetActive(true);
			}
			if (item.boss003Ability) {
				boss003Ability.SetActive(true);
			}
			if (item.boss004Ability) {
				boss004Ability.SetActive(true);
			}
		}

		Destroy(item.gameObject);
		itemInRange = null;
	}

	/// <summary>
	/// Defence takes the damage first, health the rest. No effect once dead; Update does the death.
	/// </summary>
	public void PlayerHit (int damage) {
		if (isDead) {
			return;
		}
		currentDefense -= damage;
		if (currentDefense < 0) {
			health += currentDefense;
			currentDefense = 0;
		}
		StartCoroutine(Hit());
	}

	IEnumerator Hit () {
		GetComponent<SpriteRenderer>().color = Color.red;
		// The camera is replaced on every scene load, so it is looked up here.
		GameObject.Find("Main Camera").SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint(Resources.Load("Player_Hit") as AudioClip, transform.position, 0.2f);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = Color.white;
	}

	//sent by the ice spray and freezing enemy attacks
	IEnumerator PlayerFrozen () {
		frozen = true;
		yield return new WaitForSeconds(frozenTime);
		frozen = false;
	}

	void Die () {
		health = 0;
		isDead = true;
		if (ScoreKeeper.score > PlayerPrefs.GetInt("Highscore")) {
			PlayerPrefs.SetInt("Highscore", ScoreKeeper.score);
		}
		deathScreen.SetActive(true);
	}
}
