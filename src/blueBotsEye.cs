/*
 * Turret that aims at one Enemy, EnemyNest or Boss inside its trigger and fires at it on a
 * cooldown. Enter and stay events make the latest such collider the target, and any one leaving
 * clears it until the next stay event. Update fires when the target is within shootRange and the
 * interval has passed.
 */
using UnityEngine;

public class blueBotsEye : MonoBehaviour {

    public Transform target;
    public float distance;
    public float shootRange;
    public float lastShotTime;
    public float shootTimer;
    public GameObject projectile;
    public GameObject blastParticle;

		void OnTriggerEnter2D (Collider2D other) {
				if (other.tag == "Enemy" || other.tag == "EnemyNest" || other.tag == "Boss") {
						target = other.gameObject.transform;
				}
		}

		void OnTriggerStay2D (Collider2D other) {
				if (other.tag == "Enemy" || other.tag == "EnemyNest" || other.tag == "Boss") {
						target = other.gameObject.transform;
				}
		}

		void OnTriggerExit2D (Collider2D other) {
				if (other.tag == "Enemy" || other.tag == "EnemyNest" || other.tag == "Boss") {
						target = null;
				}
		}
		
		void Update () {
				if (target != null) {
						distance = Vector3.Distance (transform.position, target.transform.position);
						// The interval is 30 / shootTimer seconds, so shootTimer 10 gives a shot
						// every 3 seconds; a zero shootTimer makes it infinite and the turret
						// never fires.
						if (distance <= shootRange && Time.time > lastShotTime + 30 / shootTimer) {
								lastShotTime = Time.time;			
								FireProjectile ();	
		        }
	      }
      }
		public void FireProjectile(){
				if(target!=null){
						Instantiate(blastParticle, transform.position, Quaternion.identity);

						GameObject proj = (GameObject)Instantiate(projectile);
						proj.transform.position = transform.position;
							AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BlueBotShot"), transform.position, 0.2f);
						Vector2 direction = (Vector2)target.transform.position - (Vector2)proj.transform.position;
						// Damage is set to 8 here, overriding whatever the prefab holds.
						proj.GetComponent<projectile>().damage = 8;
						StartCoroutine(proj.GetComponent<projectile>().SetDirection(direction));
            }
          }

			//Debugging
			void OnDrawGizmos() {
				Gizmos.color = Color.cyan;
				Gizmos.DrawWireSphere (transform.position, shootRange);
			}
}
