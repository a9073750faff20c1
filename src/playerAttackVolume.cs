/*
 * Attack volumes for the player: triggers that damage foes they touch, the laser projectiles they
 * spawn, and two boss-granted abilities. Damage goes out as an EnemyHit message carrying
 * attackStrength, which is recomputed from the player's totalAttack in Awake, in Update and in the
 * boss branches on contact. The direction flags choose the knockback message and the laser's spawn
 * rotation. A volume with canFireLaser starts FireLaser on each Attack press.
 */
using UnityEngine;
using System.Collections;

public class playerAttackVolume : MonoBehaviour {
    public bool up;
    public bool left;
    public bool right;
    public bool down;

    public bool isLaser;
    public bool isBoss001Ability;
    public bool isBoss002Ability;
    public Rigidbody2D rbody;
    public bool canFireLaser;
    public bool fireLaser;

    public PlayerMovement playerStats;
    public Rigidbody2D playerRB;
    public int attackStrength;
    public GameObject laserProjectile;
    public GameObject breakParticles;
    public float scanTimer;
    public float scanTimeLimit;




    // Use this for initialization
    void Awake () {
        playerStats = GameObject.Find("Player").GetComponent<PlayerMovement>();
        playerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();

        if (isLaser == true)
        {
            laserProjectile = null;
            // A laser keeps no projectile prefab of its own and is moved through its own
            // Rigidbody2D in Update.
            rbody = gameObject.GetComponent<Rigidbody2D>();
        }

        if (isBoss001Ability == true)
        {
            // Boss 1's ability hits for double: totalAttack 7 gives 14.
            attackStrength = playerStats.totalAttack * 2;
        }
        else {
            attackStrength = playerStats.totalAttack;
        }

        // This if/else runs last, so it decides the value kept after Awake, but leaves boss 1's.
        if (isBoss002Ability == true) {
            // Integer division rounds down: totalAttack 7 gives 3, and 1 gives 0.
            attackStrength = playerStats.totalAttack / 2  ;
        }
        else if (isBoss001Ability == false) {
            attackStrength = playerStats.totalAttack;
        }

    }


    //DAMAGE ENEMIES WHEN INSIDE ATK VOLUME AND 
    //DAMAGE THROUGH WALLS VOLUMES
	void OnTriggerEnter2D (Collider2D other) {
        if ((other.CompareTag("Enemy") == true ||  other.CompareTag("EnemyNest") == true || other.CompareTag("Boss") == true) && isBoss001Ability == false && isBoss002Ability == false) {
            // All other volumes hit foes here. Boss abilities hit them once below.
            other.SendMessage("EnemyHit", attackStrength, SendMessageOptions.DontRequireReceiver);
            // Flags are tried in the order up, down, left, right, so only the first set one sends
            // knockback; with none set no knockback is sent.
            if (up || down || left || right) other.SendMessage(up ? "KnockbackUp" : down ? "KnockbackDown" : left ? "KnockbackLeft" : "KnockbackRight", SendMessageOptions.DontRequireReceiver);
        }

        // && binds tighter than ||, so this means a laser touching Wall or OuterWall; Destroy
        // takes effect after the current update loop, so the rest of this method still runs.
        if (isLaser == true && other.CompareTag("Wall") == true || isLaser == true && other.CompareTag("OuterWall") == true) {
            Destroy(gameObject);
        }

        if (isBoss001Ability == true) {
            attackStrength = playerStats.totalAttack * 2;
            if (other.CompareTag("Enemy") || other.CompareTag("EnemyNest") || other.CompareTag("Boss")) {
                other.SendMessage("EnemyHit", attackStrength, SendMessageOptions.DontRequireReceiver);
            }

            if (other.CompareTag("EnemyChunks")) {
                // EnemyChunks touched by boss 1's ability are replaced by a ChunkPop prefab loaded
                // from Resources.
                GameObject chunkPop = Resources.Load("ChunkPop") as GameObject;
                Instantiate(chunkPop, other.transform.position, Quaternion.Euler(-90, 0, 0));
                Destroy(other.gameObject);
            }


        }

        if (isBoss002Ability == true)
        {
            attackStrength = playerStats.totalAttack / 2;
            if (other.CompareTag("Enemy") || other.CompareTag("EnemyNest") || other.CompareTag("Boss"))
            {
                other.SendMessage("EnemyHit", attackStrength, SendMessageOptions.DontRequireReceiver);
                // Boss 2's ability also sends Frozen to each foe it hits.
                other.SendMessage("Frozen", SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    void Update() {
        
        if (isLaser == true)
        {
            attackStrength = playerStats.totalAttack / 2;
        }
        else
        {
            attackStrength = playerStats.totalAttack;
        }
        // This if/else runs after the laser one and leaves a laser's half attack.
        if (isBoss001Ability == true)
        {
            attackStrength = playerStats.totalAttack * 2;
        }
        else if (isLaser == false) {
            attackStrength = playerStats.totalAttack;
        }
        // Each press starts a new coroutine, so presses closer than its waits can overlap.
        if (ControlFreak2.CF2Input.GetButtonDown("Attack") && canFireLaser == true)
        {
            StartCoroutine(FireLaser());
        }

        // Every direction pushes along -transform.right; the spawn rotation from FireLaser decides
        // which way that is in the world.
        if (isLaser == true && up == true) {
            rbody.AddForce(-transform.right * 10);
        }
        if (isLaser == true && right == true)
        {
            rbody.AddForce(-transform.right * 10);
        }
        if (isLaser == true && down == true)
        {
            rbody.AddForce(-transform.right * 10);
        }
        if (isLaser == true && left == true)
        {
            rbody.AddForce(-transform.right * 10);
        }
    }

    IEnumerator FireLaser()
    {
        yield return new WaitForSeconds(0.1f);
        fireLaser = true;
        // The collider is checked after the 0.1 second wait, so the volume must still be enabled
        // then for a laser to spawn.
        if (fireLaser == true && gameObject.GetComponent<BoxCollider2D>().enabled == true)
        {
            if (up == true)
            {
                yield return new WaitForSeconds(0.01f);

                print("shoot laser up!");
                // Z rotation -90 turns the laser's right axis to point down, so its -right push
                // heads up; -180, -270 and 0 give right, down and left the same way.
                Instantiate(laserProjectile, transform.position, Quaternion.Euler(0, 0, -90));

                fireLaser = false;
            }
            if (right == true)
            {
                yield return new WaitForSeconds(0.01f);

                print("shoot laser right!");
                Instantiate(laserProjectile, transform.position, Quaternion.Euler(0, 0, -180));

                fireLaser = false;
            }
            if (down == true)
            {
                yield return new WaitForSeconds(0.01f);

                print("shoot laser down!");
                Instantiate(laserProjectile, transform.position, Quaternion.Euler(0, 0, -270));

                fireLaser = false;
            }
            if (left == true)
            {
                yield return new WaitForSeconds(0.01f);

                print("shoot laser left!");
                Instantiate(laserProjectile, transform.position, Quaternion.Euler(0, 0, 0));

                fireLaser = false;
            }
        }

    }
}
