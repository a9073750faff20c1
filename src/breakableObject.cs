/*
 * Makes a prop that shatters when a player attack or explosion volume touches it. Breaking shakes
 * the camera, spawns dust, three flung chunks and optional item pickups, adds one to the stored
 * Breakable count, refills the combo slider, then destroys the prop.
 */
using UnityEngine;

public class breakableObject : MonoBehaviour {

	public bool dropsItems; 
	 public bool multipleItems; 
	public int amountDropped;
	public int amountDroppedCount;

	public Rigidbody2D chunk001; 
	public Rigidbody2D chunk002;
	public Rigidbody2D chunk003;
	public Rigidbody2D[] itemPickup;
	public GameObject dust;
	public GameObject camShake;

	// Use this for initialization
	void Start () {
		camShake = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("PlayerAttackVolume")) {
			Break ();
		}
		if (other.CompareTag ("ExplosionVolume")) {
			Break ();
		}
	}

	public void Break () {
		camShake.SendMessage ("EnvShake", SendMessageOptions.DontRequireReceiver);
		Object.Instantiate(dust, transform.position, Quaternion.Euler(Random.Range(0,360), 0, 0));
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("BoxBreak"),transform.position, 0.35f);
		SpawnChunks ();
		// The Breakable counter persists across sessions through PlayerPrefs.
		PlayerPrefs.SetInt ("Breakable", PlayerPrefs.GetInt ("Breakable") + 1);
		ScoreKeeper.comboSlider.value = 100f;
		// Destroy takes effect at the end of the frame, so the chunks above already exist.
		Destroy (this.gameObject);
	}

	void SpawnChunks () {
		Rigidbody2D rb, rc, rd, re;

	float x = Random.Range (-1f, 1f);
	float y = Random.Range (-1f, 1f);
	float z = 0f;
	float m = Random.Range (5f, 10f);
	Vector3 dir = new Vector3 (x, y, z);
	rb = Instantiate(chunk001, transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)));
	// Each component of the direction lies in -1 to 1 and is scaled by 5 to 10, so a chunk moves
	// at up to about 14 units per second diagonally.
	rb.velocity = new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),0) * Random.Range(5f,10f);
	rc = Instantiate(chunk002, transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)));
	rc.velocity = new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),0) * Random.Range(5f,10f);
	rd = Instantiate(chunk003, transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)));
	rd.velocity = new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),0) * Random.Range(5f,10f);

		// When dropsItems is set, itemPickup must be non-empty, because an index is drawn from it.
		if (dropsItems == true && multipleItems == false) {
						for (int i = 0; i < 1; i++) {
								re = Instantiate (itemPickup[Random.Range (0, itemPickup.Length)], transform.position, Quaternion.Euler (0, 0, Random.Range (0f, 360f)));
						re.velocity = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * Random.Range (5f, 10f);
				}
		}
		if (dropsItems == true && multipleItems == true) {
			amountDropped = 0;
			// Drops exactly amountDroppedCount items. A count of zero or less drops none.
			while (amountDropped < amountDroppedCount) {
				re = Instantiate (itemPickup[Random.Range (0, itemPickup.Length)], transform.position, Quaternion.identity);
				re.velocity = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * Random.Range (5f, 10f);
				amountDropped += 1;
			}
			if (amountDropped >= amountDroppedCount) {
				multipleItems = false;
			}
		}
		
	}
	

}
