/*
 * A destructible barrel: a player attack lights a fuse that explodes after a delay, and touching
 * an explosion volume makes it explode at once. Both paths play a sound, fling three chunk
 * rigidbodies at random spins and speeds, hide the sprite, shake the camera and spawn an explosion
 * volume prefab. Start finds the camera by the name "Main Camera", and it receives shake messages
 * that need no receiver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class explosive : MonoBehaviour {

	public GameObject camShake;
	public GameObject fuseEffect;
	public float duration = 0.5f;
	/// <summary>
	/// Fuse delay in seconds, waited out after the explode animation trigger is set.
	/// </summary>
	public float timer;
	public Animator anim;
	/// <summary>
	/// Set when the fuse starts, and checked so that no second fuse coroutine begins.
	/// </summary>
	public bool beginExplosion;

	public GameObject hitDust;
	public GameObject explosionVolume;
	public Rigidbody2D chunk001;
	public Rigidbody2D chunk002;
	public Rigidbody2D chunk003;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		camShake = GameObject.Find("Main Camera");
	}
	
	void OnTriggerEnter2D (Collider2D other){
		if (other.CompareTag("PlayerAttackVolume")){
			Instantiate(hitDust, transform.position, Quaternion.identity);
			fuseEffect.SetActive(true);
			camShake.SendMessage("EnvShake", SendMessageOptions.DontRequireReceiver);
			// Only the first player hit lights the fuse.
			if (!beginExplosion) StartCoroutine(StartExplosion());
		}
		if (other.CompareTag("ExplosionVolume")){
			Explode();
		}

	}

	IEnumerator StartExplosion () {
		beginExplosion = true;
		anim.SetTrigger("beginExplosion");
		yield return new WaitForSeconds(timer);
		AudioSource.PlayClipAtPoint (Resources.Load("ExplosiveExplosion") as AudioClip, transform.position, 0.35f);
		float randX = Random.Range(-0.01f, 0.01f);
		float randY = Random.Range(-0.01f, 0.01f);
		float randZ = 0;

		float randVel = Random.Range(20f, 50f);

		Vector3 randDirection = new Vector3(randX, randY, randZ);

		Rigidbody2D firstChunk = Instantiate(chunk001, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		// Each chunk gets x and y from -1 to 1, scaled by 10 to 25, so speeds reach up to about 35
		// on the diagonals.
		firstChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);

		Rigidbody2D secondChunk = Instantiate(chunk002, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		secondChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);

		Rigidbody2D thirdChunk = Instantiate(chunk003, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		thirdChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);
		// The sprite is hidden rather than the object destroyed, so the coroutine keeps running
		// until its final wait.
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		camShake.SendMessage("DeathShake", SendMessageOptions.DontRequireReceiver);
		// The blown barrel stops touching, so no explosion sets it off again. If the spawned volume
		// is tagged ExplosionVolume, nearby barrels and ice spikes react through their
		// OnTriggerEnter2D.
		GetComponent<Collider2D>().enabled = false;
		Instantiate(this.explosionVolume, transform.position, Quaternion.identity);
		// The 0.1 second wait keeps this object alive briefly after the volume spawns.
		yield return new WaitForSeconds(0.1f);
		Destroy (gameObject);	
	}

	/// <summary>
	/// Immediate variant used when another explosion reaches this barrel. It skips the fuse, the
	/// animation trigger and the collider disable, and destroys the object in the same frame.
	/// </summary>
	void Explode(){
		AudioSource.PlayClipAtPoint (Resources.Load("ExplosiveExplosion") as AudioClip, transform.position, 0.35f);
		float randX = Random.Range(-0.01f, 0.01f);
		float randY = Random.Range(-0.01f, 0.01f);
		float randZ = 0;

		float randVel = Random.Range(20f, 50f);

		Vector3 randDirection = new Vector3(randX, randY, randZ);

		Rigidbody2D firstChunk = Instantiate(chunk001, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		firstChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);

		Rigidbody2D secondChunk = Instantiate(chunk002, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		secondChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);

		Rigidbody2D thirdChunk = Instantiate(chunk003, transform.position, Quaternion.Euler (0, 0, Random.Range(0f, 360f)));
		thirdChunk.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(10f, 25f);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		camShake.SendMessage("DeathShake", SendMessageOptions.DontRequireReceiver);
		Instantiate(this.explosionVolume, transform.position, Quaternion.identity);
		// Destroy takes effect at the end of the frame, after the volume has already been spawned.
		Destroy (gameObject);
	}
}
