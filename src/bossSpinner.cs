/*
 * Drives a damageable spinner that orbits the boss body and spins in place. It deals the boss's
 * current strength to the player on contact. When killed it hides and turns off its colliders
 * instead of being destroyed, and Respawn restores it. Each frame it also reads the boss's
 * isChargingUp to switch its first collider off during a charge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class bossSpinner : MonoBehaviour {

	public GameObject bossBody;
	public PlayerMovement player;
	public GameObject camShake;
	public PixelCamera pixCamera;
	public Color baseColor;
	public GameObject slashEffect;
	public GameObject bloodSpray;
	public GameObject bloodSplat;
	public int health;
	public int finalHealth;

	public int damage;
	public bool deadSpinner;
	public Vector3 spinDirection;
	public float speed = 60.0f;


	void Start () {

		player = GameObject.Find ("Player").GetComponent<PlayerMovement>();
		// Scales health once from the player's attack: base 20 and totalAttack 10 give 60.
		// finalHealth is the value Respawn restores.
		finalHealth = health + (player.totalAttack * 4);
		health = finalHealth;
		// camShake must be assigned before Start, because the zoom target is read from it.
		pixCamera = camShake.GetComponent <PixelCamera>();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("Player")) {
			other.GetComponent<PlayerMovement>().PlayerHit(damage);
		}
	}

	void Update () {
		// Contact damage tracks the boss's strength, which BossStuff.Start raises.
		damage = bossBody.GetComponent<BossStuff>().strength;
		OrbitAround ();
		if (health <= 0) {
			health = 0;
			Dead ();
		}

		// All circle colliders and the sprite follow deadSpinner on every frame, so Dead and
		// Respawn only need to flip the flag.
		if (deadSpinner == true) {
			var colliders = GetComponents<CircleCollider2D>();
			foreach(CircleCollider2D circleCollider in colliders) {
				circleCollider.enabled = false;
			}

			GetComponent<SpriteRenderer>().enabled = false;
		} else {
			var colliders = GetComponents<CircleCollider2D>();
			foreach(CircleCollider2D circleCollider in colliders) {
				circleCollider.enabled = true;
			}
			GetComponent<SpriteRenderer>().enabled = true;
		}

		transform.Rotate (spinDirection * speed * Time.deltaTime);

		// This runs after the block above, so during a charge the first circle collider ends up
		// off for the frame, even though the loop just enabled it.
		if (bossBody.GetComponent<BossStuff>().isChargingUp == true && deadSpinner != true) {
			GetComponent<CircleCollider2D>().enabled = false;
		}

		if (bossBody.GetComponent<BossStuff>().isChargingUp == false && deadSpinner != true) {
			GetComponent<CircleCollider2D>().enabled = true;
		}

	}

	IEnumerator Hit () {

		GetComponent<SpriteRenderer>().color = Color.red;
		camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);

		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("MonsterHit"),transform.position, 0.15f);
		
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer>().color = baseColor;
	}

	IEnumerator CriticalHit () {
		
		GetComponent<SpriteRenderer>().color = Color.red;
		camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);
		pixCamera.SendMessage ("ZoomSlow", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("CriticalHit"),transform.position, 0.25f);
		
		yield return new WaitForSeconds (0.05f);
		GetComponent<SpriteRenderer>().color = baseColor;
	}

	public void EnemyHit (int attackStrength) {

		// Random.Range with ints excludes the upper bound, so the roll is 1 to 99. A roll at or
		// below criticalHitChance counts as critical.
		int HitRandomizer = Random.Range (1,100);
		// 1.5x damage rounded down, checked against criticalHitChance rather than the total stat.
		int CritDmg = attackStrength + (attackStrength / 2);
		if (HitRandomizer <= player.criticalHitChance) {
			health -= CritDmg;
			FloatingTextController.CreateFloatingTextCriticalHit (CritDmg.ToString(), transform, new Color32 (255,140,0,255));
			StartCoroutine (CriticalHit ());
		} else {
			health -= attackStrength;
			FloatingTextController.CreateFloatingText (attackStrength.ToString(), transform, Color.white);
			StartCoroutine (Hit ());
		}
		Object.Instantiate (slashEffect, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		Object.Instantiate (bloodSpray, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));

		if (Random.Range (1, 100) >= 40) {
			Object.Instantiate (bloodSplat, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		}
	}

	void OrbitAround() {
		// speed is both the orbit rate in degrees per second around the boss's z axis and the spin
		// rate scaled by spinDirection.
		transform.RotateAround (bossBody.transform.position, Vector3.forward, speed * Time.deltaTime);
	}

	void Respawn () {
		health = finalHealth;
		deadSpinner = false;
	}

	void Dead () {
		deadSpinner = true;
	}
}
