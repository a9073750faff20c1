/*
 * Awake caches the rigidbody; for player shots it also sets damage to a third of the player's
 * totalAttack, using integer division, so 10 gives 3. Start aims bouncy shots at the object named
 * Player and adds five damage per level. FixedUpdate removes non-bouncy shots once their lifetime
 * is up. Trigger contacts apply damage by tag, and a walleye shot spawns an explosion whenever it
 * is destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One component covers enemy, player, bouncing and exploding shots, chosen by its flags. A single
/// hit can match more than one branch, but a wretchBall hits the player only through its own block.
/// </summary>
public class projectile : MonoBehaviour
{
    public float speed;
    public int damage;
    public Rigidbody2D r2D;
    public Vector2 _direction;
    public GameObject hitParticle;
    public GameObject wallHitParticle;
    public GameObject healParticle;
    public GameObject camShake;
    public PlayerMovement player;
    public GameObject explosion;
    public bool isReady;
    public bool bouncy;
    public bool wretchBall;
    public bool reflected;
    public bool hitWall;
    public bool healProjectile;
    public bool playerProjectile;
    public bool walleyeShot;
    public float destroyTimer;
    public float destroyTimeLimit;

    // Use this for initialization
    void Awake ()
    {
        r2D = GetComponent<Rigidbody2D>();

        // Awake runs inside Instantiate, so playerProjectile must already be set on the prefab to
        // take effect here.
        if (playerProjectile)
        {
            player = GameObject.Find("Player").GetComponent<PlayerMovement>();
            damage = (player.totalAttack / 3);
        }
    }
	
    void Start()
    {
        GameObject hero = GameObject.Find("Player");
        Vector2 direction = (hero.transform.position - transform.position);
        camShake = GameObject.FindGameObjectWithTag("MainCamera");

        if (bouncy)
        {
            StartCoroutine(SetDirection(direction));
            // The bonus is added to the prefab's damage; at level 4 that adds 20.
            damage += ScoreKeeper.level * 5;
        }
    }

    /// <summary>
    /// The iterator body runs only when started through StartCoroutine. The force is applied once,
    /// and the wait only delays the second print.
    /// </summary>
    public IEnumerator SetDirection(Vector2 direction)
    {
      // Normalizing keeps the force independent of how far away the target is.
      _direction = direction.normalized;

      // The force is scaled by the fixed physics step, so the push does not depend on the frame time.
      r2D.AddForce(_direction * speed * Time.fixedDeltaTime);
      print("Force added");

      yield return new WaitForSeconds(.1f);
      print("Force removed");
    }

	// Update is called once per frame
	void FixedUpdate ()
    {
        // Nothing in this class destroys a bouncy shot, except a wretchBall that hits the player.
        if (!bouncy)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so destroyTimeLimit is
            // measured in seconds.
            destroyTimer += (1 * Time.deltaTime);

            if (destroyTimer >= destroyTimeLimit)
            {
                Destroy(gameObject);
            }
        }
	}

    void Update()
    {
        Vector2 position = transform.position;
        transform.position = position;

        if (playerProjectile)
        {
            // Recomputed every frame, so a change to totalAttack affects shots already in flight
            // and overwrites any damage set after Instantiate.
            damage = (player.totalAttack / 3);
        }

        if (walleyeShot)
        {
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        // A heal projectile passes through the player here unless it is also bouncy or a
        // wretchBall.
        if (otherCollider.CompareTag("Player") && healProjectile == false && bouncy == false && wretchBall == false)
        {
            print("player hit!");

            otherCollider.GetComponent<PlayerMovement>().PlayerHit(damage);
            Destroy(gameObject);

        }

        // A bouncy shot deals damage and shakes the camera but survives, so it can hit again on a
        // later contact.
        if (otherCollider.CompareTag("Player") && bouncy == true && wretchBall == false)
        {
            print("player hit!");

            otherCollider.GetComponent<PlayerMovement>().PlayerHit(damage);
            camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
        }

        if (otherCollider.CompareTag("Player") && wretchBall)
        {
            print("player hit!");

            otherCollider.GetComponent<PlayerMovement>().PlayerHit(damage);
            camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }

        if (otherCollider.CompareTag("Enemy") && playerProjectile)
        {
            print("Enemy hit!");

            player = GameObject.Find("Player").GetComponent<PlayerMovement>();
            damage = (player.totalAttack / 3);

            otherCollider.GetComponent<EnemyStuff>().EnemyHit(damage);
            Destroy(gameObject);
        }

        if (otherCollider.CompareTag("EnemyNest") && playerProjectile)
        {
            print("Enemy hit!");

            player = GameObject.Find("Player").GetComponent<PlayerMovement>();
            damage = (player.totalAttack / 3);

            otherCollider.GetComponent<enemyNest>().EnemyHit(damage);
            Destroy(gameObject);
        }

        if(otherCollider.CompareTag("Boss") && playerProjectile)
        {
            print("Enemy hit!");

            player = GameObject.Find("Player").GetComponent<PlayerMovement>();
            damage = (player.totalAttack / 3);

            // SendMessage reaches any component on the boss that has an EnemyHit method.
            otherCollider.SendMessage("EnemyHit", damage, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }

        // && binds tighter than ||, so the Shield test ignores playerProjectile. A non-bouncy
        // player shot is stopped by a Shield but not by a Wall.
        if (playerProjectile == false && otherCollider.CompareTag("Wall") && bouncy == false && wretchBall == false || otherCollider.CompareTag("Shield") && bouncy == false && wretchBall == false)
        {
            Instantiate(wallHitParticle, transform.position, Quaternion.identity);
            Destroy(gameObject, 0.0f);
        }

        // OuterWall stops every non-bouncy shot, including player shots and wretchBalls.
        if(otherCollider.CompareTag("OuterWall") && bouncy == false)
        {
            Instantiate(wallHitParticle, transform.position, Quaternion.identity);
            Destroy(gameObject, 0.0f);
        }
    }

    void OnDestroy()
    {
        // The explosion spawns on every destruction, including the lifetime timeout.
        if (walleyeShot)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            GameObject.Find("Main Camera").SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
        }
    }
}
