/*
 * Runs one of four boss fights, chosen by bossLevel, and every branch keys off that one number.
 * Start scales health and strength from the player's stats once and sets up the HP slider.
 * FixedUpdate runs the fight's attack timers and starts the attack coroutines, while Update
 * mirrors health into the slider and calls Dead once health reaches zero. The isChargingUp and
 * health fields are read by other components, and camShake is used only after OnLevelWasLoaded has
 * picked a camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class BossStuff : MonoBehaviour {

	public int health;
	public int totalHealth;
	public int strength;
	public int bossLevel;

	public PlayerMovement player;
	public GameObject rangeSpotL;
	public GameObject rangeSpotR;
	public GameObject itemDrop;
	public GameObject AOESlam;
	public GameObject weakSpot;
	public Animator anim;
	public GameObject camShake;
	public GameObject bossExit;
	public BoxCollider2D box001;
	public BoxCollider2D box002;

	public float boss001Timer;
	public float boss001TimeLimit;
	public float boss002Timer;
	public float boss002TimeLimit;
	public float boss004Timer;
	public float boss004TimeLimit;

	public GameObject[] boss004SpawnPoints;

	public GameObject spawnPoint;

	public int currentSpawnCount;
	public int spawnMax;
	public bool canSpawn;

	public GameObject spikeSpawnArea;


	public bool isChargingUp;

	public GameObject headChunk;
	public GameObject armChunk;
	public GameObject legChunk;
	public ScoreKeeper scoreKeeper;
	public bool isAttacking;

	public int turretKills;

	public GameObject seekingShot;
	public Transform mouthShotPoint;

	public GameObject bossUI;
	public Slider bossHPBar;

	public bool betaBoss;
	
	// Use this for initialization
	void Start () {
		// The lookups below use exact scene object names; Start throws if any of them is missing.
		scoreKeeper = GameObject.Find ("ScoreKeeper").GetComponent<ScoreKeeper> ();
		if (scoreKeeper.isBeta) {
			betaBoss = true;
		} else {
			betaBoss = false;
		}
		anim = GetComponent<Animator>();

		bossUI = GameObject.Find ("Boss_UI");
		bossHPBar = GameObject.Find ("BossHPBar").GetComponent<Slider>();

		player = GameObject.Find ("Player").GetComponent<PlayerMovement>();

		// The bonuses add to the health and strength set in the Inspector. For example, health 100
		// and totalAttack 10 at level 1 gives 100 + 70 = 170. Integer division drops remainders:
		// totalMaxHealth 65 / 6 adds 10 strength.
		if (bossLevel == 1) {
			totalHealth = health + (player.totalAttack * 7);
			health = totalHealth;
			strength += (player.totalMaxHealth / 6);

			bossHPBar.maxValue = totalHealth;
			bossHPBar.value = totalHealth;
		}

		if (bossLevel == 2) {
			totalHealth = health +(player.totalAttack * 50);
			health = totalHealth;
			strength += (player.totalMaxHealth / 5);

			bossHPBar.maxValue = totalHealth;
			bossHPBar.value = totalHealth;
		}
		if (bossLevel == 3) {
			totalHealth = health +(player.totalAttack * 25);
			health = totalHealth;
			strength += (player.totalMaxHealth / 5);

			bossHPBar.maxValue = totalHealth;
			bossHPBar.value = totalHealth;
		}
		if (bossLevel == 4) {
			// Boss 4's limit on minion spawns comes from the stored PlayerDeath count.
			spawnMax = PlayerPrefs.GetInt ("PlayerDeath");
			totalHealth = health +(player.totalAttack * 75);
			health = totalHealth;
			strength += (player.totalMaxHealth / 5);

			bossHPBar.maxValue = totalHealth;
			bossHPBar.value = totalHealth;
		}
	}

	/// <summary>
	/// Chooses the camera that receives shake messages: MainCamera when false, the
	/// BossCamera-tagged object when true.
	/// </summary>
	public bool cameraIsZoomedOut = true;
	void OnLevelWasLoaded () {
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("boss001SCREAM"), transform.position, 0.5f);
		print (ScoreKeeper.level);
		if (cameraIsZoomedOut == false) {
			camShake = GameObject.FindGameObjectWithTag ("MainCamera");
		} else {
			camShake = GameObject.FindGameObjectWithTag ("BossCamera");
		}
	}

	void FixedUpdate () {

		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so these timers count
		// seconds. Boss 1 fires a shockwave every boss001TimeLimit seconds and resets the timer.
		if (bossLevel == 1) {
			boss001Timer += 1 * Time.deltaTime;
			if (boss001Timer >= boss001TimeLimit) {
				StartCoroutine (ShockwavePrep ());
				boss001Timer = 0;
			}
		}

		// Boss 2's timer pauses while an attack runs, so the next attack is timed from when the
		// last one ends.
		if (bossLevel == 2 && isAttacking == false) {
			boss002Timer += 1 * Time.deltaTime;
			if (boss002Timer >= boss002TimeLimit) {
				StartCoroutine (RandomAttack ());
				boss002Timer = 0;
			}

		}
		if (bossLevel == 3) {
			
		}
		if (bossLevel == 4) {
			// boss001Timer is never reset here, so it only delays the first spawn. Spawns then
			// continue while currentSpawnCount <= spawnMax, which allows spawnMax + 1 spawns in
			// total: with spawnMax 2, counts 0, 1 and 2 each spawn.
			boss001Timer += 1 * Time.deltaTime;
			if (boss001Timer >= boss001TimeLimit && currentSpawnCount <= spawnMax) {
				boss004Timer += 1 * Time.deltaTime;
				if (boss004Timer >= boss004TimeLimit && canSpawn == true) {
					// The spawn point is picked uniformly, because the int Range excludes Length.
					// An empty array throws here.
					spawnPoint = boss004SpawnPoints[Random.Range (0, boss004SpawnPoints.Length)];

					spawnPoint.SendMessage ("Spawn", SendMessageOptions.DontRequireReceiver);
					currentSpawnCount++;
					spawnPoint = null;
					boss004Timer = 0;
					// canSpawn is cleared for one second after each spawn, so a short
					// boss004TimeLimit cannot spawn faster than once per second.
					StartCoroutine (SpawnWait ());
				}
			}
			// The shoot trigger repeats on its own timer, independent of the spawn gate.
			boss002Timer += 1 * Time.deltaTime;
			if (boss002Timer >= boss002TimeLimit) {
				anim.SetTrigger ("shoot");
				boss002Timer = 0;
			}
		}

	}

	 IEnumerator SpawnWait () {
		canSpawn = false;
		yield return new WaitForSeconds(1);
		canSpawn = true;
	}

	void Update () {
		// Dead runs on every frame while health stays at zero, so its steps must tolerate
		// repeating.
		bossHPBar.value = health;
		if (health <= 0) {
			health = 0;
			Dead ();
		}

		if (bossLevel == 1) {
			
		}

		if (bossLevel == 2) {
			if (isAttacking == true) {
				// The weak spot can only be hit between attacks.
				weakSpot.SetActive (false);
			} else {
				weakSpot.SetActive (true);
			}
		}

		// The heart is exposed once exactly eight turret kills have been counted through
		// TurretKill.
		if (bossLevel == 3 && turretKills == 8) {
			print ("expose boss heart!");
			anim.SetTrigger ("exposeHeart");
		}

		if (bossLevel == 4) {
			
		}
	}

	void TurretKill () {
		turretKills++;
	}

	 IEnumerator RandomAttack () {
		isAttacking = true;
		// The roll is 1 to 99. Bands 1–25, 26–50 and 51–75 hold 25 values each, and 76–99 holds
		// 24. Each branch waits out its own attack length before clearing isAttacking, which
		// restarts boss 2's timer.
		int ranAttack = Random.Range (1, 100);
		if (ranAttack <= 25) {
			anim.SetTrigger ("IceStab");
			print ("Stab ground and summon spikes!");
			yield return new WaitForSeconds (4);
			isAttacking = false;
		}

		if (ranAttack >= 26 && ranAttack <= 50) {
			anim.SetTrigger ("SwingAttack");
			print ("Slam ground with tentacles!");
			yield return new WaitForSeconds (1.5f);
			isAttacking = false;
		}

		if (ranAttack >= 51 && ranAttack <= 75) {
			anim.SetTrigger ("IceSpray");
			print ("Freeze attack thing");
			yield return new WaitForSeconds (2);
			isAttacking = false;
		}

		if (ranAttack >= 76) {
			anim.SetTrigger ("RadialShot");
			print ("radial shot");
			yield return new WaitForSeconds (6);
			isAttacking = false;
		}
	}

	void SummonIceSpike () {
		spikeSpawnArea.SendMessage("IceSpikeSummon", SendMessageOptions.DontRequireReceiver);
	}
	 
	IEnumerator ShockwavePrep () {
		anim.SetTrigger ("bossChargeUp");
		print ("begin shockwave");
		// While isChargingUp is true, the range spots and weak spot are off and spinners disable
		// their first collider. The weak spot stays off after the two seconds;
		// ShockwaveAttackRespawn turns it back on.
		rangeSpotL.SetActive (false);
		rangeSpotR.SetActive (false);
		weakSpot.SetActive (false);
		isChargingUp = true;
		yield return new WaitForSeconds (2);
		isChargingUp = false;
		print ("shockwave SHOT");
		rangeSpotL.SetActive (true);
		rangeSpotR.SetActive (true);
	}

	void ShockwaveAttackRespawn () {
		Object.Instantiate (AOESlam, transform.position, Quaternion.identity);
		camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("ExplosiveExplosion"),transform.position, 0.35f);
		// BroadcastMessage reaches Respawn on this object and its children. bossSpinner.Respawn,
		// for example, restores full health and revives the spinner.
		BroadcastMessage ("Respawn", SendMessageOptions.DontRequireReceiver);
		weakSpot.SetActive (true);
	}

	void Dead () {
		if (bossLevel == 1) {
			boss001Timer = 0;
			// A huge limit keeps the attack timer from firing again after death.
			boss001TimeLimit = 20000;
			box001.enabled = false;
			box002.enabled = false;
			// Moving the corpse onto the Floor layer draws it beneath other sprites.
			GetComponent<SpriteRenderer> ().sortingLayerName = "Floor";
			GetComponent<SpriteRenderer> ().sortingOrder = 4;
			// Destroys every EnemyAttackVolume in the scene, not only this boss's.
			GameObject[] attackVolumes = GameObject.FindGameObjectsWithTag ("EnemyAttackVolume");
			foreach (GameObject go in attackVolumes) {
				Destroy (go);
			}
		}

		if (bossLevel == 2) {
			boss002Timer = 0;
			boss002TimeLimit = 20000;
			box001.enabled = false;
			box002.enabled = false;
			GetComponent<SpriteRenderer> ().sortingLayerName = "Floor";
			GetComponent<SpriteRenderer> ().sortingOrder = 4;
			GameObject[] attackVolumes = GameObject.FindGameObjectsWithTag ("EnemyAttackVolume");
			foreach (GameObject go in attackVolumes) {
				Destroy (go);
			}
		}
		if (bossLevel == 3) {
			GameObject heartJunk = GameObject.Find ("HeartJunk");
			heartJunk.GetComponent<SpriteRenderer> ().sortingLayerName = "Floor";
			heartJunk.GetComponent<SpriteRenderer> ().sortingOrder = 3;
			GameObject[] attackVolumes = GameObject.FindGameObjectsWithTag ("EnemyAttackVolume");

			foreach (GameObject go in attackVolumes) {
				Destroy (go);
			}
		}

		if (bossLevel == 4) {
			boss002Timer = 0;
			boss002TimeLimit = 200000;
			GameObject[] attackVolumes = GameObject.FindGameObjectsWithTag ("EnemyAttackVolume");
				foreach (GameObject go in attackVolumes) {
					Destroy (go);
				}

			GameObject[] turrets = GameObject.FindGameObjectsWithTag ("Boss004Turret");
				foreach (GameObject go in turrets) {
					go.SetActive (false);
				}
			canSpawn = false;
		}

		if (betaBoss == false) {
			// Keeps the highest boss level beaten. Beta runs never write it.
			if (bossLevel > PlayerPrefs.GetInt ("BossesKilled")) {
				PlayerPrefs.SetInt ("BossesKilled", bossLevel);
			}
		}
		anim.SetTrigger ("bossDeath");

	}

	public void DeathScream () {
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("MonsterDeath"),transform.position, 0.15f);

	}

	public void SeekingShot () {
		Object.Instantiate (seekingShot, mouthShotPoint.transform.position, Quaternion.identity);

	}

	public void DropItem () {
		// Hides the boss UI and opens the exit. itemDrop is optional.
		bossUI.SetActive (false);
		bossExit.SetActive (true);
		if(itemDrop != null) {
			itemDrop.SetActive(true);
		}
	}

	void IceStabShake () {
		camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("ExplosiveExplosion"),transform.position, 0.35f);
	}
}
