/*
 * Applies one or more passive stat buffs to the player on touch, then plays a sound and destroys
 * itself. Each Buff Type flag is checked on its own, so several set together all apply. Update
 * turns on the BoxCollider2D once the timer counted in FixedUpdate reaches timeLimit.
 */
using UnityEngine;

public class passiveBuffPickup : MonoBehaviour {

    public PlayerMovement playerStats;
    public Rigidbody2D playerRB;
    public int buffValue;
    public float speedBuffValue;
    public float timer;
    public float timeLimit;
    public bool canPickup;
    
    [Header("Buff Type")]
    public bool health;
    public bool speed;
    public bool attack;
    public bool defense;
    public bool mass;
    public bool defRegen;
   

	// Use this for initialization
	void Start () {
        playerStats = GameObject.Find("Player").GetComponent<PlayerMovement>();
        playerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();

	}

    void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so timer counts seconds;
        // canPickup is never reset once true.
        timer += 1f * Time.deltaTime;
        if (timer >= timeLimit) {
            canPickup = true;
        }
    }
	
    void OnTriggerEnter2D (Collider2D other) {
        if (other.tag == "Player") {
            if (health) {
                playerStats.passHealth += buffValue;
				FloatingTextController.CreateFloatingText ("MAX HP+" + buffValue.ToString (), transform, Color.red);
            }

			if (speed) {
				// Speed and defense regen add the float speedBuffValue; the other buffs add the
				// int buffValue.
				playerStats.passSpeed += speedBuffValue;
				FloatingTextController.CreateFloatingText ("MV+" + speedBuffValue.ToString (), transform, Color.cyan);
			}

            if (attack) {
                playerStats.passAttack += buffValue;
				FloatingTextController.CreateFloatingText ("ATK+" + buffValue.ToString (), transform, Color.yellow);
            }

            if (defense) {
                playerStats.passDefense += buffValue;
				FloatingTextController.CreateFloatingText ("MAX DEF+" + buffValue.ToString (), transform, Color.blue);
            }
            if (mass) {
                // Mass goes straight onto the player's Rigidbody2D rather than a PlayerMovement
                // stat.
                playerRB.mass += buffValue;
				FloatingTextController.CreateFloatingText ("WEIGHT+" + buffValue.ToString (), transform, Color.white);
            }
            if (defRegen) {
                playerStats.passDefRegenSpeed += speedBuffValue;
				FloatingTextController.CreateFloatingText ("DEF REGEN+" + speedBuffValue.ToString (), transform, Color.magenta);
            }

			AudioSource.PlayClipAtPoint((AudioClip)(Resources.Load("PassiveBuffPickup")), transform.position, 0.1f);
            Destroy(gameObject);
        }
    }


    void Update() {
        if (canPickup == true) {
            // The collider is fetched and enabled every frame once canPickup is set.
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
