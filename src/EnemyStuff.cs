/*
 * Runs one enemy. Start scales its stats by ScoreKeeper.level and links it to the Player-tagged
 * object and its AILerp pathfinder. Each frame, Update turns pathfinding on or off by distance and
 * state, fires attack triggers on a cooldown, handles the devourer transformation and the walk
 * animation, and calls a death routine once health is at or below zero. FixedUpdate counts freezes
 * down. EnemyHit and EnemyHitFlamestep lower health from outside, and the attack coroutines pause
 * movement through the shared canMove flag.
 */
using UnityEngine;
using System.Collections;

public class EnemyStuff : MonoBehaviour {

	/// <summary>
	/// Grows with the level in Start, is lowered by the hit methods, and is checked against zero
	/// each frame in Update.
	/// </summary>
	public int health;
	/// <summary>
	/// Multiplied by the combo count when paid out in Dead.
	/// </summary>
	public int points;
	public bool ranged;
	public bool ghost;

	public bool level1;
	public bool level2;
	public bool level3;
	public bool level4;
	public bool level5;
	public bool level6;

	public Rigidbody2D rb2d;
	public Color baseColor;
	public GameObject camShake;
	public PixelCamera pixCamera;
	public GameObject slashEffect;
	public GameObject bloodSpray;
	public GameObject bloodSplat;
	public GameObject icecube;
	public AudioClip enemyHit;
	public bool canMove = true;

	//Pathfinding values:
	public Transform target; //target position
	public PlayerMovement player;
	public AILerp pathfinder;
	/// <summary>
	/// Radius around the player within which a devourer seed looks for chunks. It is also drawn as
	/// a gizmo.
	/// </summary>
	public float searchRange = 8f;
	/// <summary>
	/// Within this distance Update switches the pathfinder off, so the enemy stops short of the
	/// player.
	/// </summary>
	public float stopRange = 3.5f;
	public float shootRange = 4f;
	public float distance; //distance between enemy and player
	//Enemy stats:
	public int enemyStrength;
	public int scaledEnemyStrength;
	//Shooting vars:
	public GameObject projectile;
	public GameObject giblets;
	/// <summary>
	/// Divisor for attack cooldowns. A larger value gives more frequent attacks.
	/// </summary>
	public float shootTimer;
	/// <summary>
	/// The melee, ranged, ghost and diseased branches all stamp this one time, so they share one
	/// cooldown.
	/// </summary>
	public float lastShotTime;
	private ScoreKeeper scoreKeeper;
	/// <summary>
	/// How long each directional knockback pushes before the velocity is zeroed.
	/// </summary>
	public float knockDur = 0.15f;
	public bool isDead;
	public bool doesDrop;
	public int amountDropped;
	public int amountDroppedCount;
	public int amountDroppedMax;
	/// <summary>
	/// Item prefabs that DropItems picks from uniformly. Each entry is equally likely.
	/// </summary>
	public Rigidbody2D[] drops; //array of drop chances.
	/// <summary>
	/// Paired with lastPosition to get the last frame's movement for the walk animation.
	/// </summary>
	public Vector3 currentPosition;
	public Vector3 lastPosition;

	//Animation:
	public Animator anim;
	public float attackAnimLength;

	public Rigidbody2D headChunk;
	public Rigidbody2D armChunk;
	public Rigidbody2D legChunk;

	[Header("Status Effects")]
	public bool frozen;
	/// <summary>
	/// Seconds spent frozen so far. It is reset to zero on thaw.
	/// </summary>
	public float freezeTimer;
	public float freezeTimeLimit = 5f;
	/// <summary>
	/// Compared against 4 in Update to trigger the devourer's change of form.
	/// </summary>
	public int devouredFood;
	public GameObject[] devourerChunkTargets;
	public GameObject devourerTarget;

	[Header("Enemy Names")]
	public bool toothy;
	public bool toothyRogue;
	public bool snakeHead;
	public bool snakeHeadRogue;
	public bool screamer;
	public bool diseased;
	public bool slime;
	public bool wretch;
	public bool devourerSeed;
	public bool devourerBlade;
	public GameObject devourerBladeSpinner;
	public bool devourerBlaster;
	public bool squanderer;
	public bool walleye;
	public bool zwarmbee;
	public bool boss003Turret;

	void Awake()
	{
		// Awake runs before any Start, so a hit that lands before this enemy's Start still finds
		// the camera.
		camShake = GameObject.FindGameObjectWithTag ("MainCamera");
	}

	// Use this for initialization
	void Start (){

		FloatingTextController.Initialize ();

		currentPosition = this.transform.position;
		lastPosition = currentPosition;

		// The hit flashes turn the sprite red and then restore this same baseColor.
		GetComponent<SpriteRenderer> ().color = baseColor;
		
		camShake = GameObject.FindGameObjectWithTag ("MainCamera");
		enemyHit = Resources.Load ("Enemy_Hit") as AudioClip;
		target = GameObject.FindGameObjectWithTag ("Player").transform; //find target position
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMovement>();
		pathfinder = GetComponent<AILerp> (); //get the pathfinder
		// The player is the default chase target. A devourer seed redirects it to chunks.
		pathfinder.target = target; //follow the player
		rb2d = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();

		// Levels 2 to 14 add points +5L, strength +2L and health +20L. Level 5 adds 25 points, 10
		// strength and 100 health. Level 1 or below leaves the prefab values unchanged.
		if (ScoreKeeper.level >= 2 && ScoreKeeper.level <= 14) {
			
			points = points + (ScoreKeeper.level * 5);
			enemyStrength = enemyStrength + (ScoreKeeper.level * 2);
			health = health + (ScoreKeeper.level * 20);
		}

		// From level 15 up, strength gets a flat +30 instead of growing with the level. Health
		// grows faster, at +30L, so level 20 adds 600 health.
		if (ScoreKeeper.level >= 15) {
			
			points = points + (ScoreKeeper.level * 5);
			enemyStrength = enemyStrength + (30);
			health = health + (ScoreKeeper.level * 30);
		}


	
	}

	void FixedUpdate()
	{
		//For freezing
		if(frozen == true)
		{
			icecube.SetActive (true);
			// Time.deltaTime inside FixedUpdate returns the fixed step, so this counts real
			// seconds. With freezeTimeLimit 5, the enemy thaws about 5 s after the freeze.
			freezeTimer = freezeTimer + 1f * Time.deltaTime;

			if (devourerBlade == true) {
				
				// A frozen blade hides its spinner. The else branch shows it again every physics
				// step once the enemy thaws.
				devourerBladeSpinner.SetActive (false);
			}

			if (freezeTimer > freezeTimeLimit) {
				
				frozen = false;
				freezeTimer = 0f;
				icecube.SetActive (false);
			}

		} else {

			if (devourerBlade == true) {
				
				devourerBladeSpinner.SetActive (true);
			}
		}
			
		
	}

		// Update is called once per frame
		void Update ()
	{
		distance = Vector3.Distance (transform.position, target.transform.position); //Get distance between player and enemy

		//if the enemy can move:
		if (canMove) {
			// This branch also hides the ice cube when a thawed enemy starts chasing.
			if (distance <= searchRange && distance >= stopRange && frozen == false) { //if enemy is within search range
				pathfinder.enabled = true; //get the enemy to follow
				icecube.SetActive (false);

			} 
			// Inside stopRange, or frozen, the enemy halts. Everywhere else, even beyond
			// searchRange, the pathfinder is enabled as long as canMove holds.
			if (distance <= stopRange || frozen == true) { //if enemy is within stop range
				pathfinder.enabled = false; //stop following
			} else {
				pathfinder.enabled = true;
			}
			//if the enemy cannot move:	
		} else {
			pathfinder.enabled = false; //stop following
		}



		if (ranged == false && frozen == false) {
			// This is the melee branch (ranged false). The cooldown is 3 / shootTimer seconds, so
			// shootTimer 1.5 allows an attack every 2 s. A shootTimer of 0 makes the cooldown
			// infinite, so no attack happens.
			if (distance <= shootRange && Time.time > lastShotTime + (3 / shootTimer)) {
				lastShotTime = Time.time;
				
				anim.SetTrigger ("attack");
				pathfinder.enabled = false;
				// Attack keeps canMove false for one clip. During that time the canMove branch
				// above keeps the pathfinder off on every frame.
				StartCoroutine (Attack ());

					if (zwarmbee) {
						// Speed 0 lasts after Attack sets canMove back to true. A zwarmbee that
						// has attacked therefore stays in place even when its pathfinder is
						// enabled again.
						pathfinder.speed = 0f;
						pathfinder.enabled = false;
						canMove = false;
					}
			
			}
		}

			if (ranged == true && frozen == false) { //if the enemy is a ranged enemy
			// The ranged, ghost and diseased branches wait ten times the melee cooldown:
			// shootTimer 1.5 gives 20 s. Only a wretch also pauses its movement here.
			if (distance <= shootRange && Time.time > lastShotTime + (30 / shootTimer)) {
					lastShotTime = Time.time;
				anim.SetTrigger ("attack");

					if (wretch) {

						StartCoroutine (WretchAttack ());

					}
				}
			}
		
		if (ghost == true && frozen == false) {

			if (distance <= shootRange && Time.time > lastShotTime + (30 / shootTimer)) {
				lastShotTime = Time.time;
				anim.SetTrigger ("attack");
				pathfinder.enabled = false;

			}

		}

		if (diseased == true && frozen == false) {

			if (distance <= shootRange && Time.time > lastShotTime + (30 / shootTimer)) {


				lastShotTime = Time.time;
				anim.SetTrigger ("attack");
				pathfinder.enabled = false;

			}

		}




		if (devourerSeed == true && devourerBlade == false && devourerBlaster == false) {

			// The chunk list is rebuilt each frame. While the player is in range, a new random
			// chunk is chosen as the target every frame.
			devourerChunkTargets = GameObject.FindGameObjectsWithTag ("EnemyChunks");




			// distance is still measured to the player, because only pathfinder.target changes
			// here and the target field does not.
			if (distance <= searchRange && devourerChunkTargets.Length > 0) {
				
				devourerTarget = devourerChunkTargets [Random.Range (0,devourerChunkTargets.Length)];
				pathfinder.target = devourerTarget.transform;
			}
				
			if (devouredFood >= 4) {

				devouredFood = 0;

				// Random.Range with int arguments excludes the maximum, so formRoll runs from 1 to
				// 99. Rolls 1 to 50 (50 values) give a blade and rolls 51 to 99 (49 values) give a
				// blaster.
				int formRoll = Random.Range (1, 100);

				if (formRoll <= 50) {

					// Only the blade form aims back at the player. The blaster is pinned in place
					// by the block below.
					target = GameObject.FindGameObjectWithTag ("Player").transform;
					pathfinder.target = target;

					//stop being seed
					devourerSeed = false;
					devourerBlade = true;
					//play become blade animation
					anim.SetTrigger ("becomeBlade");
				} else {
					//stop being seed
					devourerSeed = false;
					devourerBlaster = true;
					//play become blaster animation
					anim.SetTrigger ("becomeBlaster");
				}
			}

		}



		//DEVOURER BLASTER BEHAVIOUR
		if (devourerBlaster == true) {

			// This runs every frame. The huge mass means the 300-unit knockback forces barely move
			// it, and canMove false keeps the pathfinder off.
			rb2d.mass = 10000;

			pathfinder.enabled = false; //stop following
			canMove = false;

		}



		// stopRange 100 with searchRange 0 makes the canMove branch switch pathfinding off
		// anywhere within 100 units. shootRange 0 stops every attack branch unless the distance is
		// exactly zero.
		if (player.isDead == true) {

			pathfinder.enabled = false;
			shootRange = 0;
			searchRange = 0;
			stopRange = 100;
		}


		// The turret never moves, because canMove is forced false every frame.
		if (boss003Turret == true) {
			
			canMove = false;
		}





		//animations for moving
		if (frozen == false) {
			anim.speed = 1f;
			// Later checks override earlier ones. Right or up gives 2, left gives 4 and down gives
			// 3. For diagonals, up-right gives 2, up-left gives 4, and either downward diagonal
			// gives 3. With no movement, the last value is kept.
			if (currentPosition.x > lastPosition.x) {

				anim.SetInteger ("walkDirection", 2);
			}

			if (currentPosition.x < lastPosition.x) {

				anim.SetInteger ("walkDirection", 4);
			}

			if (currentPosition.y > lastPosition.y) {

				anim.SetInteger ("walkDirection", 2);
			}

			if (currentPosition.y < lastPosition.y) {

				anim.SetInteger ("walkDirection", 3);
			}

			if (currentPosition.x > lastPosition.x && currentPosition.y > lastPosition.y) {

				anim.SetInteger ("walkDirection", 2);
			}

			if (currentPosition.x < lastPosition.x && currentPosition.y > lastPosition.y) {

				anim.SetInteger ("walkDirection", 4);
			}

			if (currentPosition.x > lastPosition.x && currentPosition.y < lastPosition.y) {

				anim.SetInteger ("walkDirection", 3);
			}

			if (currentPosition.x < lastPosition.x && currentPosition.y < lastPosition.y) {

				anim.SetInteger ("walkDirection", 3);
			}
		} else {

			anim.speed = 0;
		}

		// The positions shift after the animation checks, so the direction reflects movement that
		// ends at the previous frame.
		lastPosition = currentPosition;
		currentPosition = transform.position;



		//When enemy health reaches 0:
		if(health <= 0)
		{
			isDead = true;
			// The turret is not destroyed, so this branch repeats every frame while its health
			// stays at or below zero.
			if (boss003Turret == true) {
				
				Boss003TurretDead ();
			} else {
				
				Dead ();
			}
			
		}



	}

	public void EnemyHit (int attackStrength) //enemy taking damage from attack
	{
		// The roll is 1 to 99, and a crit happens when the roll is at most
		// totalCriticalHitChance: 10 gives crits on 10 of 99 rolls.
		int criticalRoll = Random.Range (1, 100);
		// Integer division rounds the bonus half down. Attack 10 becomes a 15 crit, and attack 7
		// becomes 7 + 3 = 10.
		int critPlayerStrength = attackStrength + (attackStrength / 2);
		if (criticalRoll <= player.totalCriticalHitChance) {
			health -= critPlayerStrength;

			FloatingTextController.CreateFloatingTextCriticalHit (critPlayerStrength.ToString(), transform, new Color32(255, 140, 000,255));

			StartCoroutine (CriticalHit());


		} else {
			health -= attackStrength;

			FloatingTextController.CreateFloatingText (attackStrength.ToString(), transform, Color.white);

			StartCoroutine (Hit());
		}


		//SLICE
		GameObject spawnSlash = GameObject.Instantiate (slashEffect, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		// Every hit spawns a slash and a spray. The splat roll below is 1 to 99, and values of 40
		// or more (60 of 99) also leave a splat.
		GameObject spawnedSpray = (GameObject)Instantiate (bloodSpray, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));

		int bloodSpatter = Random.Range (1, 100);

		if (bloodSpatter >= 40) {

			GameObject spawnedBlood = (GameObject)Instantiate (bloodSplat, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		
		}

		}

		IEnumerator Hit () //colour changed when hit 
		{
			GetComponent<SpriteRenderer> ().color = Color.red;
			// With DontRequireReceiver, a camera that has no Shake method gives no error.
			camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint (Resources.Load ("MonsterHit") as AudioClip, transform.position, 0.15f);

			yield return new WaitForSeconds (0.1f);
			GetComponent<SpriteRenderer> ().color = baseColor;

		}

	IEnumerator CriticalHit () //colour changed when critical hit
	{
		GetComponent<SpriteRenderer> ().color = Color.red;
		camShake.SendMessage ("Shake", SendMessageOptions.DontRequireReceiver);
		// A crit also sends ZoomSlow and flashes for only 0.05 s, against 0.1 s for a normal hit.
		camShake.SendMessage ("ZoomSlow", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint (Resources.Load ("CriticalHit") as AudioClip, transform.position, 0.25f);

		yield return new WaitForSeconds (0.05f);
		GetComponent<SpriteRenderer> ().color = baseColor;

	}


	public void EnemyHitFlamestep (int attackStrength) //enemy taking damage from attack
	{

		int criticalRoll = Random.Range (1, 100);
		int critPlayerStrength = attackStrength + (attackStrength / 2);
		// Flamestep damage rolls against criticalHitChance rather than totalCriticalHitChance. Its
		// flash coroutines send no camera messages.
		if (criticalRoll <= player.criticalHitChance) {
			health -= critPlayerStrength;

			FloatingTextController.CreateFloatingTextCriticalHit (critPlayerStrength.ToString(), transform, new Color32(255, 140, 000,255));

			StartCoroutine (CriticalHitFlamestep());


		} else {
			health -= attackStrength;

			FloatingTextController.CreateFloatingText (attackStrength.ToString(), transform, Color.white);

			StartCoroutine (HitFlamestep());
		}


		//SLICE
		GameObject spawnSlash = GameObject.Instantiate (slashEffect, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));
		GameObject spawnedSpray = (GameObject)Instantiate (bloodSpray, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));

		int bloodSpatter = Random.Range (1, 100);

		if (bloodSpatter >= 40) {

			GameObject spawnedBlood = (GameObject)Instantiate (bloodSplat, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));

		}
	}

	IEnumerator HitFlamestep () //colour changed when hit 
	{
		GetComponent<SpriteRenderer> ().color = Color.red;
		AudioSource.PlayClipAtPoint (Resources.Load ("MonsterHit") as AudioClip, transform.position, 0.15f);

		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().color = baseColor;

	}

	IEnumerator CriticalHitFlamestep () //colour changed when critical hit
	{
		GetComponent<SpriteRenderer> ().color = Color.red;
		AudioSource.PlayClipAtPoint (Resources.Load ("CriticalHit") as AudioClip, transform.position, 0.25f);

		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().color = baseColor;

	}

	public void Frozen () {
		
		// Only the flag is set. FixedUpdate shows the ice cube and counts freezeTimer from its
		// current value, so calling this again while frozen does not restart the timer.
		frozen = true;
	}

		IEnumerator Knockback (float knockDur, float knockbackPwrX, float knockbackPwrY, Vector3 knockbackDir)
	{

		float timer = 0;

		while (knockDur > timer) {

			timer += Time.deltaTime;

			rb2d.AddForce (new Vector3 (knockbackDir.x * knockbackPwrX, knockbackDir.y * knockbackPwrY, transform.position.z));
		}

		yield return 0;
	}

	IEnumerator KnockbackUp ()
	{
		// The Vector3 becomes a Vector2 for Rigidbody2D, so the z term has no effect. After
		// knockDur, both velocities are zeroed so the enemy does not keep sliding.
		rb2d.AddForce (new Vector3 (0, 300f, transform.position.z));
		yield return new WaitForSeconds (knockDur);
		rb2d.velocity = Vector3.zero;
		rb2d.angularVelocity = 0f;
	}

	IEnumerator KnockbackRight ()
	{
		rb2d.AddForce (new Vector3 (300f, 0, transform.position.z));
		yield return new WaitForSeconds (knockDur);
		rb2d.velocity = Vector3.zero;
		rb2d.angularVelocity = 0f;

	}

	IEnumerator KnockbackDown ()
	{
		rb2d.AddForce (new Vector3 (0, -300f, transform.position.z));
		yield return new WaitForSeconds (knockDur);
		rb2d.velocity = Vector3.zero;
		rb2d.angularVelocity = 0f;
	}

	IEnumerator KnockbackLeft ()
	{
		rb2d.AddForce (new Vector3 (-300f, 0, transform.position.z));
		yield return new WaitForSeconds (knockDur);
		rb2d.velocity = Vector3.zero;
		rb2d.angularVelocity = 0f;
	}
		
	IEnumerator Attack ()
	{
		canMove = false;
		//get length of animation
		yield return new WaitForSeconds(anim.GetCurrentAnimatorClipInfo (0)[0].clip.length);
		canMove = true;

	}

	public void ZwarmbeeExplode () {

		// The projectile prefab serves as the explosion here. ZwarmbeeDead then removes the bee.
		GameObject zwarmbeeExplosion = (GameObject)Instantiate (projectile, transform.position, Quaternion.identity);
		GameObject spawnedSpray = (GameObject)Instantiate (bloodSpray, transform.position, Quaternion.Euler (Random.Range (0, 360), 0, 0));

		ZwarmbeeDead ();
	}


	IEnumerator WretchAttack ()
	{
		canMove = false;
		//get length of animation
		yield return new WaitForSeconds(anim.GetCurrentAnimatorClipInfo (0)[0].clip.length);
		canMove = true;

	}

	public void FireProjectile () {
		// The local player shadows the field. The Player tag is looked up again on each call, and
		// nothing is fired if no such object exists.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null)
		{
			GameObject bulletEnemy = (GameObject) Instantiate (projectile);
			bulletEnemy.transform.position = transform.position;
			AudioSource.PlayClipAtPoint (Resources.Load ("SmallShotSound") as AudioClip, transform.position, 0.45f);
			// The vector from the spawn point to the player is passed on unnormalised. Damage
			// copies enemyStrength after the level scaling from Start.
			Vector2 direction = (player.transform.position - bulletEnemy.transform.position);
			bulletEnemy.GetComponent<projectile> ().damage = enemyStrength;
			StartCoroutine (bulletEnemy.GetComponent<projectile> ().SetDirection (direction));
		}
	}

	public void AOEAttack () {
		
		// The area effect is a fresh projectile instance placed on the enemy. AOEAttackDOT does
		// the same without a sound.
		GameObject AOEEffect = (GameObject)Instantiate (projectile);
		AOEEffect.transform.position = transform.position;
		AudioSource.PlayClipAtPoint (Resources.Load ("GhostScream") as AudioClip, transform.position, 0.45f);

	}

	public void AOEAttackDOT () {

		GameObject AOEEffect = (GameObject)Instantiate (projectile);
		AOEEffect.transform.position = transform.position;
	
	}




	void DropItems ()  //spawn random dropped item
	{
		// The guard covers only this first pick. The loop below indexes drops directly, so it
		// needs at least one entry whenever amountDroppedCount is above zero.
		Rigidbody2D dropItem = drops.Length > 0 ? drops[Random.Range (0, drops.Length)] : null;

		if (isDead) {
			if(doesDrop){
				amountDropped = 0;
					// Each item gets x and y in -1..1, scaled by 1..2, so its launch speed is at
					// most about 2.83.
					while (amountDropped < amountDroppedCount)
					{
						float dirX = Random.Range(-1f, 1f);
						float dirY = Random.Range(-1f, 1f);
						float dirZ = 0f;
						float dirMag = Random.Range(1f, 2f);

						Vector3 direction = new Vector3(dirX, dirY, dirZ);
						dropItem = Instantiate(drops[Random.Range (0, drops.Length)], transform.position, Quaternion.identity) as Rigidbody2D;
						dropItem.velocity = direction * dirMag;
						amountDropped ++;
					}

					// Clearing doesDrop makes any later call drop nothing.
					if(amountDropped >= amountDroppedCount)
					{
						doesDrop = false;
					}	
			}
		}
	}

	void EnemyChunks () {
		
			float dirX = Random.Range(-1f, 1f);
			float dirY = Random.Range(-1f, 1f);
			float dirZ = 0f;
			float dirMag = Random.Range(5f, 10f);

			Vector3 direction = new Vector3(dirX, dirY, dirZ);

				Rigidbody2D driedHead;

				// Each of the three chunks gets its own random rotation. Its velocity components
				// lie in -1..1 and are scaled by 5..10.
				driedHead = Instantiate (headChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f))) as Rigidbody2D;
				driedHead.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (Random.Range(5f, 10f));


				Rigidbody2D driedArm;

				driedArm = Instantiate (armChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f))) as Rigidbody2D;
				driedArm.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (Random.Range(5f, 10f));

				Rigidbody2D driedLeg;

				driedLeg = Instantiate (legChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f))) as Rigidbody2D;
				driedLeg.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (Random.Range(5f, 10f));
	}

	void Dead () //When dead
	{
		// SendMessageUpwards reaches this object and every ancestor that has a ChildKilled method.
		if (transform.parent != null) {
			transform.SendMessageUpwards ("ChildKilled", SendMessageOptions.DontRequireReceiver);
		}

		camShake.SendMessage ("CriticalShake", SendMessageOptions.DontRequireReceiver);
		ScoreKeeper.showComboPanel = true;
		ScoreKeeper.comboAmount++;
		ScoreKeeper.comboSlider.value = 100;
		// The combo count goes up before payout. With points 50 and comboAmount going from 2 to 3,
		// the score gains 150.
		ScoreKeeper.score += (points * ScoreKeeper.comboAmount);

		// Chunks and drops spawn at this position before the object is destroyed at the end of
		// this method.
		EnemyChunks ();

		DropItems ();

		//sound:
		AudioSource.PlayClipAtPoint(Resources.Load("MonsterDeath") as AudioClip, transform.position, 0.15f);

		//effect:
		GameObject deathEffect = Resources.Load("DeathEffect") as GameObject;


		GameObject spawnedDeathEffect = (GameObject)Instantiate (deathEffect, transform.position, Quaternion.Euler (-90, 0, 0));

		//heal the player on kill with the blood relic

		if(player.hasBloodRelic == true) {

			// Ranks 1 to 6 heal 4, 8, 12, 18, 24 and 40. Any other rank heals nothing, and no cap
			// is applied here.
			if (player.accessoryRank == 1) {
				FloatingTextController.CreateFloatingText ("+4", player.transform, Color.green);
				player.health = player.health + 4;
			}

			if (player.accessoryRank == 2) {
				FloatingTextController.CreateFloatingText ("+8", player.transform, Color.green);
				player.health = player.health + 8;
			}

			if (player.accessoryRank == 3) {
				FloatingTextController.CreateFloatingText ("+12", player.transform, Color.green);
				player.health = player.health + 12;
			}

			if (player.accessoryRank == 4) {
				FloatingTextController.CreateFloatingText ("+18", player.transform, Color.green);
				player.health = player.health + 18;
			}

			if (player.accessoryRank == 5) {
				FloatingTextController.CreateFloatingText ("+24", player.transform, Color.green);
				player.health = player.health + 24;
			}

			if (player.accessoryRank == 6) {
				FloatingTextController.CreateFloatingText ("+40", player.transform, Color.green);
				player.health = player.health + 40;
			}
		}



		//add to number of specific enemy killed in player data:
		if (toothy == true) {
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first kill stores 1.
			PlayerPrefs.SetInt ("ToothyKilled", PlayerPrefs.GetInt ("ToothyKilled") + 1);
		}

		if (toothyRogue == true) {
			
			PlayerPrefs.SetInt ("ToothyRogueKilled", PlayerPrefs.GetInt ("ToothyRogueKilled") + 1);
		}

		if (snakeHead == true) {
			
			PlayerPrefs.SetInt ("SnakeHeadKilled", PlayerPrefs.GetInt ("SnakeHeadKilled") + 1);
		}

		if (snakeHeadRogue == true) {
			
			PlayerPrefs.SetInt ("SnakeHeadRogueKilled", PlayerPrefs.GetInt ("SnakeHeadRogueKilled") + 1);
		}

		if (slime == true) {
			
			PlayerPrefs.SetInt ("SlimeKilled", PlayerPrefs.GetInt ("SlimeKilled") + 1);
		}
			
		if (screamer == true) {
			
			PlayerPrefs.SetInt ("ScreamerKilled", PlayerPrefs.GetInt ("ScreamerKilled") + 1);
		}

		if (diseased == true) {
			
			PlayerPrefs.SetInt ("DiseasedKilled", PlayerPrefs.GetInt ("DiseasedKilled") + 1);
		}

		if (wretch == true) {
			
			PlayerPrefs.SetInt ("WretchKilled", PlayerPrefs.GetInt ("WretchKilled") + 1);
		}

		// All three devourer forms add to one counter, once per death.
		if (devourerSeed == true || devourerBlade == true || devourerBlaster == true) {
			
			PlayerPrefs.SetInt ("DevourerKilled", PlayerPrefs.GetInt ("DevourerKilled") + 1);
		}

		if (squanderer == true) {
			
			PlayerPrefs.SetInt ("SquandererKilled", PlayerPrefs.GetInt ("SquandererKilled") + 1);
		}

		if (walleye == true) {
			
			PlayerPrefs.SetInt ("WalleyeKilled", PlayerPrefs.GetInt ("WalleyeKilled") + 1);
		}




		//total up number of all enemies killed in player data:
		PlayerPrefs.SetInt ("MonstersKilled", PlayerPrefs.GetInt ("MonstersKilled") + 1);
		
		//kill monster
		Destroy (gameObject);

	}

	void ZwarmbeeDead () //when zwarmbee dies
	{
		// A zwarmbee death skips the score, the combo, the relic heal and the per-type counters.
		// It only adds to MonstersKilled.
		if (transform.parent != null) {
			transform.SendMessageUpwards ("ChildKilled", SendMessageOptions.DontRequireReceiver);
		}

		camShake.SendMessage ("CriticalShake", SendMessageOptions.DontRequireReceiver);

		//sound:
		AudioSource.PlayClipAtPoint (Resources.Load ("MonsterDeath") as AudioClip, transform.position, 0.15f);


		EnemyChunks ();

		DropItems ();

		//sound:
		AudioSource.PlayClipAtPoint (Resources.Load ("MonsterDeath") as AudioClip, transform.position, 0.15f);

		//effect:
		GameObject deathEffect = Resources.Load ("DeathEffect") as GameObject;


		GameObject spawnedDeathEffect = (GameObject)Instantiate (deathEffect, transform.position, Quaternion.Euler (-90, 0, 0));


		//total up number of all enemies killed in player data:
		PlayerPrefs.SetInt ("MonstersKilled", PlayerPrefs.GetInt ("MonstersKilled") + 1);

		//kill monster
		Destroy (gameObject);

	}

	void Boss003TurretDead () //when killing the Boss003 turret
	{
		anim.SetTrigger ("dead");
		// The object stays in the scene and now carries the Wall tag instead of its enemy tag.
		this.gameObject.tag = "Wall"; //turns into a wall

	}

	public void TurretKilled () //Boss003 -- turret killed so minus one from turret total
	{
		// The boss is found by object name. If no BossBody exists, Find returns null and the
		// SendMessage call throws.
		GameObject.Find ("BossBody").SendMessage ("TurretKill", SendMessageOptions.DontRequireReceiver);
	}

	void OnDrawGizmos () //draw the enemy circles  -for debugging
	{
			// The search, shoot and stop radii are drawn in green, cyan and red.
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere (transform.position, searchRange);

			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere (transform.position, shootRange);

			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, stopRange);


	}
}
