/*
 * Hits the player on trigger contact for attackStrength, which Start raises once by totalMaxHealth
 * / 4 in integer division, so 10 and 50 give 22.
 */
using UnityEngine;

public class bossMeleeAttack : MonoBehaviour {

		public int attackStrength;
		public PlayerMovement player;

		void Start () {
		  player = GameObject.Find ("Player").GetComponent<PlayerMovement> ();
		  attackStrength += (player.totalMaxHealth / 4);
    }

		void OnTriggerEnter2D(Collider2D other){
				if (other.CompareTag ("Player")) {
						other.GetComponent<PlayerMovement>().PlayerHit(attackStrength);
			}
		}
}
