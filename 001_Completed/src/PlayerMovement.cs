using UnityEngine;

public class PlayerMovement : MonoBehaviour {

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
	public bool steppedInBlood;
	public bool outerWallOnRight;
	public bool hasBloodRelic;
	public bool hasFlamestepRelic;
	public bool hasHerosSock;
	public bool hasSoulLauncher;

	public void PlayerHit(int damage){
	}
}
