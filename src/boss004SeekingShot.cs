/*
 * Homing shot that steers toward the object named Player every frame, damages it and sends a
 * CriticalShake to the main camera on contact, then destroys itself on hit or after
 * destroyTimeLimit seconds.
 */
using UnityEngine;

public class boss004SeekingShot : MonoBehaviour {
	public GameObject camShake;
	public Transform target;
	public Rigidbody2D r2D;
	public float rotatingSpeed;
	public float speed;
	public float destroyTimer;
	public float destroyTimeLimit;
	public int damage;

	void Start () {
		r2D = GetComponent<Rigidbody2D>();
		camShake = GameObject.FindGameObjectWithTag ("MainCamera");
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("Player")) {
			print ("player hit!");
			other.GetComponent<PlayerMovement> ().PlayerHit (damage);
			camShake.SendMessage ("CriticalShake", SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}

	void FixedUpdate () {
		// Read inside FixedUpdate, Time.deltaTime is the fixed step, so a limit of 5 means about 5
		// seconds of physics time.
		destroyTimer += 1 * Time.deltaTime;
		if (destroyTimer >= destroyTimeLimit) {
			Destroy (gameObject);
		}
	}

	void Update () {
		GameObject playerObject = GameObject.Find ("Player");
		target = playerObject != null ? playerObject.transform : null;
		if (target != null) {
			// This vector points from the player to the shot; the cross product's z below gives a
			// signed turn rate scaled by rotatingSpeed, zero when aligned.
			Vector2 direction = (Vector2)this.transform.position - (Vector2)target.transform.position;
			direction.Normalize();
			float rotateAmount = Vector3.Cross(direction, transform.up).z;
			r2D.angularVelocity = rotatingSpeed * rotateAmount;      
			r2D.velocity = transform.up * speed;
		} else {
			r2D.velocity = transform.up * speed;
		}
	}
}
