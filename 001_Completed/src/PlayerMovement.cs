using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	//base stats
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
