/*
 * Drives a player's movement, four-direction shield, stamina, health, death and scene reload.
 * FixedUpdate drains stamina while the shield is up and refills it otherwise. At zero it locks the
 * shield and starts ShieldRegenTimer, which unlocks it after shieldRegenTimer seconds. Update runs
 * only for the local player: it refreshes the UI sliders, handles death, reads the movement and
 * shield axes and calls the Shield methods, which check canUseShield. PlayerHit and PlayerHitHeal
 * change health and flash the sprite, and Update clamps the result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class PlayerMovement_MP : NetworkBehaviour {

	public bool Multiplayer;
	public Animator anim;

	//player's shields, use gameObjects
	public GameObject shield_L;
	public GameObject shield_R;
	public GameObject shield_U;
	public GameObject shield_D;

	public bool shieldActive;
	public bool canUseShield;
	public bool isDead;

	/// <summary>
	/// Seconds the shield stays locked after stamina runs out; not assigned in this class.
	/// </summary>
	public float shieldRegenTimer;

	//player speed modifiers
	public float speed = 1;
	public float normalSpeed = 4.5f;
    public float shieldStamina = 100.0f;
    public float maxShieldStamina = 100.0f;
	public float health = 100.0f;
	public float maxHealth = 100.0f;


	public GameObject staminaBar;
	public Slider staminaSlider;
	public Image staminaFill;

	public GameObject healthBar;
	public Slider healthSlider;
	public Image healthFill;

	//player sound effects
	public GameObject camShake;
	public AudioClip playerHit;
	public AudioClip playerHealed;

	//player and shadow renderers
	private Renderer rend;
	private Renderer shadowRend;

	/// <summary>
	/// Static and public, so it is readable without a reference; true from the start of Die until
	/// just before the reload.
	/// </summary>
	public static bool playerDead = false;

	void Start(){
		anim = GetComponent<Animator>();

		// Finds the UI objects by name; if any name is absent from the scene, Start throws.
		staminaBar = GameObject.Find("StaminaBar");
		staminaFill = GameObject.Find("StaminaFill").GetComponent<Image>();
		staminaSlider = staminaBar.GetComponent<Slider>();

		healthBar = GameObject.Find("HealthBar");
		healthFill = GameObject.Find("HealthFill").GetComponent<Image>();
		healthSlider = healthBar.GetComponent<Slider>();

		playerHit = Resources.Load("Player_Hit") as AudioClip;
		playerHealed = Resources.Load("Player_Heal") as AudioClip;

		rend = GetComponent<Renderer>();
		shadowRend = GameObject.FindGameObjectWithTag("PlayerShadow").GetComponent<Renderer>();

		// Time scale and static fields survive LoadLevel, so each scene load resets both here.
		Time.timeScale = 1;

		playerDead = false;
	}

	/// <summary>
	/// Runs for every copy of the player, not just the local one, and Time.deltaTime here equals
	/// the fixed step. Draining at 25 per second empties 100 stamina in 4 s; refilling at 30 per
	/// second takes about 3.3 s from 0.
	/// </summary>
	void FixedUpdate(){

		//Drain Stamina
		if (shieldActive && canUseShield) {
			shieldStamina -= 25.0f*Time.deltaTime;
		} else {
			shieldStamina += 30.0f*Time.deltaTime;
		}

		//Cap Shield Stamina
		if (shieldStamina >= maxShieldStamina) {
			shieldStamina = maxShieldStamina;
		}

		//Off with the shield!!!
		if (shieldStamina <= 0) {
			shieldStamina = 0;
			canUseShield = false;
			StartCoroutine(ShieldRegenTimer());
		}


	}

	IEnumerator ShieldRegenTimer(){
		print ("begin timer");
		canUseShield = false;
		yield return new WaitForSeconds(shieldRegenTimer);
		canUseShield = true;
	}

	IEnumerator Healed(){
		GetComponent<SpriteRenderer>().color = Color.cyan;
		AudioSource.PlayClipAtPoint(playerHealed, this.transform.position, 0.5f);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = Color.white;
	}

	/// <summary>
	/// Red tint, a CriticalShake message to camShake that is not required to have a receiver, and
	/// the hit sound, then white again after 0.1 scaled seconds.
	/// </summary>
	IEnumerator Hit(){
		GetComponent<SpriteRenderer>().color = Color.red;
		camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint(playerHit, this.transform.position, 0.2f);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = Color.white;
	}
	/// <summary>
	/// Five hits take 100 health to 0; death is detected in Update, not here.
	/// </summary>
	public void PlayerHit(){
		health -= 20;
		StartCoroutine(Hit());
	}

	//hit the player by a health powerup
	public void PlayerHitHeal(){
		// Can briefly pass maxHealth: 95 + 10 = 105 until Update clamps it to 100.
		health += 10;
		StartCoroutine(Healed());
	}

	void Update (){

		//for multiplayer:
		if (!isLocalPlayer) {
			return;
		}

		//player Stamina Bar		
		staminaSlider.minValue = 0;
		staminaSlider.value = shieldStamina;
		staminaSlider.maxValue = 100;

		//player Health Bar
		healthSlider.minValue = 0;
		healthSlider.value = health;
		healthSlider.maxValue = maxHealth;
		

		//stamina bar color controller
		if (canUseShield) {
			staminaFill.color = Color.yellow;		
		} else {
			staminaFill.color = Color.red;
		}

		//player dies
		if (health <= 0 && !isDead){
			health = 0;
			print ("player died!");
			rend.enabled = false;
			shadowRend.enabled = false;
			isDead = true;
			StartCoroutine (Die());
		}
		if (health >= maxHealth) {
			health = maxHealth;
		}

		//if player not dead, do normal movement behavior
		if (!isDead) {
			var x = ControlFreak2.CF2Input.GetAxisRaw ("Horizontal"); 
			var y = ControlFreak2.CF2Input.GetAxisRaw ("Vertical");

			var moving = Mathf.Abs (x) + Mathf.Abs (y) > 0; 

			anim.SetBool("isWalking", moving);

			if(moving){
				// Animator x and y change only while moving, so the last facing is kept when input
				// stops.
				anim.SetFloat("x", x);
				anim.SetFloat("y", y);
				// Normalizing keeps diagonal speed equal to straight speed: input (1,1) becomes
				// about (0.707, 0.707).
				transform.position += (new Vector3(x,y,0)).normalized * speed * Time.deltaTime;
			}
				
				#region shield Stuff
				//shield control

			
			//Right Shield
			if (ControlFreak2.CF2Input.GetAxisRaw ("Shield_Horizontal") >= 0.1f) {
				ShieldRight();
			} else {
					shield_R.SetActive(false);
				}

			//Left Shield
			if (ControlFreak2.CF2Input.GetAxisRaw ("Shield_Horizontal") <= -0.1f) {
				ShieldLeft();
			} else {
					shield_L.SetActive(false);
				}

			//Up Shield
			if (ControlFreak2.CF2Input.GetAxisRaw ("Shield_Vertical") >= 0.1f) {
				ShieldUp();
			} else {
					shield_U.SetActive(false);
				}

			//Down Shield
			if (ControlFreak2.CF2Input.GetAxisRaw ("Shield_Vertical") <= -0.1f) {
				ShieldDown();
			} else {
					shield_D.SetActive(false);
				}
				#endregion
			
						//slow down players when they use shield
						if (ControlFreak2.CF2Input.GetAxisRaw("Shield_Horizontal") == 0 && ControlFreak2.CF2Input.GetAxisRaw("Shield_Vertical") == 0){
				shieldActive = false;
			}

			if (shieldActive) {
				// Half speed while shielding: 4.5 becomes 2.25.
				speed = normalSpeed * 0.5f;
			} else {
				speed = normalSpeed;
			}
		}

	}

	#region Shields Functions


	/// <summary>
	/// When usable, shows only the right shield. When locked, it hides all four and clears
	/// shieldActive so FixedUpdate refills stamina. The other three Shield methods follow the same
	/// pattern.
	/// </summary>
	void ShieldRight(){
		if (canUseShield) { 
			shieldActive = true;
			shield_R.SetActive (true);
			shield_L.SetActive (false);
			shield_U.SetActive (false);
			shield_D.SetActive (false);
		}
		if (!canUseShield) {
			shieldActive = false;
			shield_R.SetActive (false);
			shield_L.SetActive (false);
			shield_U.SetActive (false);
			shield_D.SetActive (false);
			return;
		}
	}

	void ShieldLeft(){
		if (canUseShield) {
				shieldActive = true;
				shield_R.SetActive(false);
			shield_L.SetActive (true);
				shield_U.SetActive(false);
				shield_D.SetActive(false);
		}
		if (!canUseShield) {
			shieldActive = false;
			shield_R.SetActive (false);
			shield_L.SetActive (false);
			shield_U.SetActive (false);
			shield_D.SetActive (false);
			return;
		}
	}

	void ShieldUp(){
		if (canUseShield) {
				shieldActive = true;
				shield_R.SetActive(false);
				shield_L.SetActive(false);
			shield_U.SetActive (true);
				shield_D.SetActive(false);
		}
		if (!canUseShield) {
			shieldActive = false;
			shield_R.SetActive (false);
			shield_L.SetActive (false);
			shield_U.SetActive (false);
			shield_D.SetActive (false);
			return;
		}

	}

	void ShieldDown(){
		if (canUseShield) {
				shieldActive = true;
				shield_R.SetActive(false);
				shield_L.SetActive(false);
				shield_U.SetActive(false);
			shield_D.SetActive (true);
		}
		if (!canUseShield) {
			shieldActive = false;
			shield_R.SetActive (false);
			shield_L.SetActive (false);
			shield_U.SetActive (false);
			shield_D.SetActive (false);
			return;
		}
	}

	#endregion

	//when the player dies
	IEnumerator Die (){
		// WaitForSeconds uses scaled time, so 0.5 s at time scale 0.25 lasts 2 real seconds. After
		// 2 more seconds at normal speed, the level counter resets and the current scene reloads.
		playerDead = true;
		Time.timeScale = 0.25f;
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1f;
		yield return new WaitForSeconds(2);
		playerDead = false;
		ScoreKeeper.level = 1;
		Application.LoadLevel (Application.loadedLevel);

	}
}
