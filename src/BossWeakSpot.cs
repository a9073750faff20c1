/*
 * Turns player hits on a boss hit zone into damage on the parent BossStuff's health, with a
 * critical roll, a red flash on BossBody, camera shake, sound and blood effects. With boss003Heart
 * set, the zone works as boss 3's heart: it finds the main camera when enabled and hides itself
 * once the boss dies.
 */
using UnityEngine;
using System.Collections;

public class BossWeakspot : MonoBehaviour {

	public BossStuff bossStuff;
	public GameObject bossBody;
	public PlayerMovement player;
	public GameObject camShake;
	public PixelCamera pixCamera;
	public Color baseColor;
	public GameObject slashEffect;
	public GameObject bloodSpray;
	public GameObject bloodSplat;
	public bool boss003Heart;
	public GameObject heartExplosion;

	// Use this for initialization
	void Start () {
		// The zone must sit below a BossStuff, and BossBody is found by exact name.
		bossStuff = GetComponentInParent<BossStuff> ();
		bossBody = GameObject.Find("BossBody");
		player = GameObject.Find ("Player").GetComponent<PlayerMovement>();
	}

	void Update () {
		if (boss003Heart == true) {
			if (bossStuff.health <= 0) {
				gameObject.SetActive (false);
			}
		}

	}

	IEnumerator Hit () {
		
		// Flashes the shared BossBody red for 0.1 s. OnDisable restores the colour if the zone is
		// deactivated mid-flash.
		bossBody.GetComponent<SpriteRenderer>().color = Color.red;
		camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);
		
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("MonsterHit"),transform.position, 0.15f);
		
		yield return new WaitForSeconds (0.1f);
		bossBody.GetComponent<SpriteRenderer>().color = baseColor;
	}
	
	IEnumerator CriticalHit () {
		
		bossBody.GetComponent<SpriteRenderer>().color = Color.red;
		camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);
		// Unlike a normal hit, a critical hit also sends ZoomSlow.
		camShake.SendMessage ("ZoomSlow", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("CriticalHit"),transform.position, 0.25f);
		
		yield return new WaitForSeconds (0.05f);
		bossBody.GetComponent<SpriteRenderer>().color = baseColor;
	}
	
	public void EnemyHit (int attackStrength) {
		
		int HitRandomizer = Random.Range (1,100);
		// Integer maths gives 1.5x rounded down: attack 7 crits for 7 + 3 = 10. The crit roll is 1
		// to 99, compared with totalCriticalHitChance.
		int CritDmg = attackStrength + (attackStrength / 2);
		if (HitRandomizer <= player.totalCriticalHitChance) {
			bossStuff.health -= CritDmg;
			FloatingTextController.CreateFloatingTextCriticalHit (CritDmg.ToString(), transform, new Color32 (255,140,0,255));
			StartCoroutine (CriticalHit ());
		} else {
			bossStuff.health -= attackStrength;
			FloatingTextController.CreateFloatingText (attackStrength.ToString(), transform, Color.white);
			StartCoroutine (Hit ());
			
		}
		Object.Instantiate (slashEffect, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		Object.Instantiate (bloodSpray, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		
		// Rolls of 40 to 99 win, so a splat appears on 60 of 99 rolls.
		if (Random.Range (1, 100) >= 40) {
			Object.Instantiate (bloodSplat, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		}
	}

	public void HeartExplosion () {
		Object.Instantiate (heartExplosion, transform.position, Quaternion.identity);
		camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("ExplosiveExplosion"),transform.position, 0.35f);
	}

	 void OnEnable () {
		if (boss003Heart == true) {
			// Only the heart variant looks up its camera here; the others need camShake set before
			// a hit.
			camShake = GameObject.Find ("Main Camera");
		}


	}

	void OnDisable () {
		bossBody.GetComponent<SpriteRenderer>().color = baseColor;
	}
}
