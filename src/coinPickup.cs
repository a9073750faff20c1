/*
 * Handles a pickup that the player collects by touch. With neither flag set it is a coin; the
 * flags make it a health or defence pickup. After timeLimit seconds it becomes vacuumable and
 * drifts toward the player when within vacuumRange.
 */
using UnityEngine;

public class coinPickup : MonoBehaviour {

	public int coinValue;
	public PlayerMovement playerWallet;
	/// <summary>
	/// Static, so one range is shared by all pickups.
	/// </summary>
	public static float vacuumRange = 2.5f;
	public float distance;
	public float timer;
	public float timeLimit;
	public bool canVacuum;
	public bool healthPickup;
	public bool defHealthPickup;
	public GameObject player;
	// Use this for initialization
	void Start () {
		playerWallet = GameObject.Find ("Player").GetComponent <PlayerMovement>();
		player = GameObject.Find ("Player");
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player" && healthPickup == false && defHealthPickup == false) {
			playerWallet.currentCoins += coinValue;
			playerWallet.totalCoins += coinValue;
			AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("CoinPickup"),transform.position, 0.1f);
			FloatingTextController.CreateFloatingText ("+" + coinValue.ToString(), transform, Color.yellow);
			Destroy (this.gameObject); 
		}
		if (other.tag == "Player" && healthPickup == true) {
			// Heals a fifth of max health rounded down: 100 max heals 20. The defence pickup adds
			// a sixth of totalDefense in the same way.
			int healthItem = (playerWallet.totalMaxHealth / 5);
			playerWallet.health += healthItem;
			AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("PassiveBuffPickup"),transform.position, 0.1f);
			FloatingTextController.CreateFloatingText ("+" + healthItem.ToString(), transform, Color.green);
			Destroy (this.gameObject); 
		}
		if (other.tag == "Player" && defHealthPickup == true) {
			int DefItem = (playerWallet.totalDefense / 6);
			playerWallet.currentDefense += DefItem;
			AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("PassiveBuffPickup"),transform.position, 0.1f);
			FloatingTextController.CreateFloatingText ("+" + DefItem.ToString(), transform, Color.blue);
			Destroy (this.gameObject); 
		}
	}

	void FixedUpdate () {
		timer += 1 * Time.deltaTime;
		if (timer >= timeLimit) {
			canVacuum = true;
		}

	}

	void Update () {


		distance = Vector3.Distance (transform.position, player.transform.position);
		if (canVacuum == true && distance <= vacuumRange) {
			// Moves 7 × deltaTime of the remaining gap each frame: at 60 fps about 12%, so the
			// pickup eases in rather than moving at a fixed speed.
			transform.position = Vector3.Lerp (transform.position, player.transform.position, 7f * Time.deltaTime);
		}
	}
}
