/*
 * Damage zone that hits one enemy per timeLimit interval. Start sets its strength from the
 * player's accessory rank plus a fifth of total attack.
 */
using UnityEngine;

public class flameStepDamageVolume : MonoBehaviour {
	public int attackStrength;
	public float timer;
	public float timeLimit;
	public bool canDamage;
	public PlayerMovement player;


	void OnTriggerStay2D (Collider2D other){
		if (canDamage && other.CompareTag("Enemy")){
			canDamage = false;
			other.GetComponent<EnemyStuff>().EnemyHitFlamestep(attackStrength);
		}
	}

	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
		
		// Ranks outside 1 to 6 keep the inspector value before the bonus is added. Example: rank 3
		// with a totalAttack of 52 gives 20 + 10 = 30.
		if (player.accessoryRank == 1){
			attackStrength = 10;
		}
		if (player.accessoryRank == 2){
			attackStrength = 15;
		}
		if (player.accessoryRank == 3){
			attackStrength = 20;
		}
		if (player.accessoryRank == 4){
			attackStrength = 30;
		}
		if (player.accessoryRank == 5){
			attackStrength = 50;
		}
		if (player.accessoryRank == 6){
			attackStrength = 80;
		}

		attackStrength += player.totalAttack/5;
	}
	
	void FixedUpdate () {
		timer = timer + 1 * Time.deltaTime;

		if (timer >= timeLimit){
			timer = 0;
			canDamage = true;
		}
	}
	void Update () {
		
	}
}
