/*
 * A homing shot that each frame takes its target from a soulShotTracker in its children. It turns
 * toward that target through angular velocity and always moves along transform.up at speed. It
 * destroys itself on hitting an Enemy or EnemyNest, or after destroyTimeLimit seconds, and
 * OnDestroy spawns the explosion in either case.
 */
using UnityEngine;

public class seekingProjectile : MonoBehaviour {

	public int damage;
	public Rigidbody2D r2D;
	public GameObject camShake;
	public PlayerMovement player;
	public Transform target;
	public GameObject explosion;
	public float rotatingSpeed;
	public float speed;

	public float destroyTimer;
	public float destroyTimeLimit;
	public bool playerProjectile = true;

	// Use this for initialization
	void Awake () {

		r2D = GetComponent<Rigidbody2D>();

		if(playerProjectile){
			player = GameObject.Find("Player").GetComponent<PlayerMovement>();

			// Integer division rounds down, so a totalAttack of 7 gives 3 damage. Update
			// recomputes it every frame to follow changes in the player's attack.
			damage = player.totalAttack/2;
		}


	}//Awake...
	void Start () {

		camShake = GameObject.FindGameObjectWithTag("MainCamera");
		
	}//Start...
	
	// Update is called once per frame
	void FixedUpdate () {
		//Timer...
		destroyTimer += 1 * Time.deltaTime;
		if(destroyTimer >= destroyTimeLimit){
			Destroy(gameObject);
		}

	}//FixedUpdate...

	void Update () {

		target = GetComponentInChildren<soulShotTracker>().target;

		if (target !=null){

				// The z of the cross product is zero when transform.up lies along the line to the
				// target and grows as the shot points away, so the turn rate eases off as it lines
				// up.
				Vector2 dir = (Vector2)(transform.position) - (Vector2)(target.transform.position);
				dir.Normalize();
				float rotateAmount = Vector3.Cross(dir,transform.up).z;
				r2D.angularVelocity = rotatingSpeed * rotateAmount;
				r2D.velocity = transform.up * speed;
		
		}else{
			r2D.velocity = transform.up * speed;
		}

			if(playerProjectile){
				damage = player.totalAttack/2;
			}

	}//Update...


	void OnTriggerEnter2D(Collider2D otherCollider){
		if(otherCollider.CompareTag("Enemy"))
		{
			
			print("Enemy hit!");
			player = GameObject.Find("Player").GetComponent<PlayerMovement>();
			Destroy(gameObject);
		}

		if(otherCollider.CompareTag("EnemyNest")){
			print ("Enemy hit!");
			player = GameObject.Find("Player").GetComponent<PlayerMovement>();
			Destroy(gameObject);

		}


	}//OnTriggerEnter2D...

	// When destroyed...
	void OnDestroy(){

	
			Instantiate (explosion, transform.position, Quaternion.identity);

	
	}

}//Class...
