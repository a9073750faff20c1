/*
 * Keeps the player's outerWallOnRight flag in step with this trigger, setting it while a collider
 * tagged OuterWall is inside and clearing it when one leaves.
 */
using UnityEngine;

public class outerWallCheck : MonoBehaviour {
    public PlayerMovement player;

    void OnTriggerEnter2D (Collider2D other) {


        if (other.CompareTag("OuterWall") == true) {
            player.outerWallOnRight = true;
        }
	
	}

    void OnTriggerStay2D(Collider2D other)
    {


        if (other.CompareTag("OuterWall") == true)
        {
            player.outerWallOnRight = true;
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {


        if (other.CompareTag("OuterWall") == true)
        {
            player.outerWallOnRight = false;
        }

    }

}
