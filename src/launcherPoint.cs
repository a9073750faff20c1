/*
 * Tracks one target from trigger contacts and fires seeking projectiles while it is set. The three
 * trigger callbacks write the shared target field; Update reads it and, when the interval since
 * lastShotTime has passed, spawns a projectile pushed along this object's up axis.
 */
using UnityEngine;

public class launcherPoint : MonoBehaviour {
    public float shootTimer;
    public float lastShotTime;
    public GameObject seekingProjectile;
    public Transform target;

    void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "EnemyNest" || other.tag == "Boss") {
            target = other.gameObject.transform;
        }
        if (other.tag == "Enemy") {
            // An Enemy whose EnemyStuff has zwarmbee set clears the target, even one taken from
            // another collider.
            bool isZwarmbee = other.gameObject.GetComponent<EnemyStuff>().zwarmbee;
            if (!isZwarmbee)
            {
                target = other.gameObject.transform;
            }
            else {
                target = null;
            }
            
        }
    }
    void OnTriggerStay2D(Collider2D other) {

        if (other.tag == "EnemyNest" || other.tag == "Boss") {
            target = other.gameObject.transform;
        }
        if (other.tag == "Enemy") {
            bool isZwarmbee = other.gameObject.GetComponent<EnemyStuff>().zwarmbee;
            if (!isZwarmbee) {
                target = other.gameObject.transform;
            }
            else {
                target = null;
            }

        }
    }
    void OnTriggerExit2D(Collider2D other)
    {

        // Any tracked tag leaving clears the target even if another foe is still inside; that
        // foe's next stay callback sets it again.
        if (other.tag == "Enemy" || other.tag == "EnemyNest" ||  other.tag == "Boss") {
            target = null;
        }
    }


    void Update() {
        if (target != null) {
            // The interval is 30 / shootTimer seconds: shootTimer 15 gives one shot per 2 seconds.
            if (Time.time > lastShotTime + (30f / shootTimer)) {
                lastShotTime = Time.time;
                FireProjectile();
            }
        }
    }

    void FireProjectile() {

        GameObject projectile = Instantiate(seekingProjectile, transform.position, transform.localRotation) as GameObject;
        projectile.GetComponent<Rigidbody2D>().AddForce(transform.up * 18);
        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SoulLauncher"), transform.position, 0.45f);
    }
}
