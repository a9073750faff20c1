/*
 * Ice spike that can hit a player inside it only during a 0.25 second window opened by
 * StrikeDamage, and at most once in that window. When the window closes, it enables iceBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iceSpike : MonoBehaviour {
	public int attackStrength;
	public bool canDamage;
	public PlayerMovement player;
	public Collider2D iceBox;
	public GameObject iceAura;
	void Start () {
		iceBox.enabled = false;
		iceAura.SetActive(false);
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
		// Damage scales with a quarter of the player's max health, using integer division, so a
		// max health of 100 adds 25.
		attackStrength = attackStrength + (player.totalMaxHealth/4);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay2D(Collider2D other){
		if (canDamage && other.CompareTag("Player")){
			canDamage = false;
			other.GetComponent<PlayerMovement>().PlayerHit(attackStrength);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag("ExplosionVolume")){
			Destroy(gameObject);
		}

		// Touching another spike destroys that spike.
		if (other.CompareTag("IceSpike")){
			Destroy(other.gameObject);
		}
	}

	public IEnumerator StrikeDamage(){
		canDamage = true;
		yield return new WaitForSeconds(0.25f);
		canDamage = false;
		iceBox.enabled = true;
	}

	public void EnableAura(){
		iceAura.SetActive(true);
	}
}
