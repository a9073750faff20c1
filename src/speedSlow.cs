/*
 * Sets the player's slowdown while the player stays in this trigger, unless
 * PlayerMovement.hasHerosSock is set. Leaving the trigger or destroying this object clears it.
 */
using UnityEngine;

public class speedSlow : MonoBehaviour {

	public PlayerMovement player;

	void Start(){
		player = GameObject.Find ("Player").GetComponent<PlayerMovement>();
	}//Start...

	void OnTriggerStay2D(Collider2D other){
	
		if (other.CompareTag("Player")){
			if(!player.hasHerosSock){
				player.slowdown = true;
			}
		}


	}//On trigger stay...

	void OnTriggerExit2D(Collider2D other){
		
		if (other.CompareTag("Player")){
			player.slowdown = false;
		}
		
		
	}//OnTriggerExit2D...

	void OnDestroy(){

		//release player...
		player.slowdown = false;

	}//OnDestroy...
}//Class...
