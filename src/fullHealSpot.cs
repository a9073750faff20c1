/*
 * Restores the player's health and defense to their totals when the player enters this trigger.
 */
using UnityEngine;

public class fullHealSpot : MonoBehaviour {

	public PlayerMovement player;	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag("Player")){
			player.health = player.totalMaxHealth;
			player.currentDefense = player.totalDefense;
		}
	}
}
