/*
 * Floor hazard that hits the player at most once per timeLimit interval, unless hasHerosSock is
 * set.
 */
using UnityEngine;

public class groundDamage : MonoBehaviour {
	public int attackStrength;
	public PlayerMovement player;
	public float timer;
	public float timeLimit;
	public bool canDamage;
	public bool permanentFloorDamage;
	void OnTriggerStay2D (Collider2D other){
		if (canDamage && other.CompareTag("Player") && !player.hasHerosSock){
			canDamage = false;
			other.GetComponent<PlayerMovement>().PlayerHit(attackStrength);
		}
	}

	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
		// Non-permanent floors add 2 per level, so level 5 adds 10.
		if (!permanentFloorDamage){
			attackStrength = attackStrength + (ScoreKeeper.level * 2);
		}
	}
	
	void FixedUpdate () {
		timer = timer + 1 * Time.deltaTime;

		if (timer >= timeLimit){
			timer = 0;
			canDamage = true;
		}
	}
}
