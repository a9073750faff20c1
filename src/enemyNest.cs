/*
 * Enemy nest that spawns child enemies while the player is within distanceToSpawn. Incoming damage
 * is raised by how many of its kind the player has killed. On death, Update starts the Destroyed
 * coroutine once. That coroutine releases the children, scores with the combo, heals a player
 * holding the blood relic and destroys the nest. OnDestroy then drops an item and body chunks
 * because isDead is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyNest : MonoBehaviour {

    /// <summary>
    /// Base score. Start adds 10 per dungeon level, and Destroyed multiplies the result by the
    /// combo count.
    /// </summary>
    public int points;

    public bool nestLevel001;
    public bool nestLevel002;
    public bool nestLevel003;
    public bool nestLevel004;
    public bool nestLevel005;
    public bool nestLevel006;

    public bool lastNestStanding;

    /// <summary>
    /// Each kind flag selects the PlayerPrefs kill counter that scales damage in EnemyHit. If
    /// several are set, each applies its damage in turn. If none is set, hits show effects but
    /// remove no health.
    /// </summary>
    public bool toothyNest;
    public bool snakeHeadNest;
    public bool slimeNest;
    public bool diseasedNest;
    public bool devourerNest;


    public enemyCount nestCount;

    public GameObject target;
    public PlayerMovement player;


    /// <summary>
    /// Seconds between spawn attempts, counted only while the player is close and the grace delay
    /// has passed.
    /// </summary>
    public float timer;
    public float timeLimit;

    /// <summary>
    /// spawnTimerDelay grows every fixed step, and ChildKilled resets it to 0. Spawning therefore
    /// pauses for timeToSpawn seconds after each call.
    /// </summary>
    public float spawnTimerDelay;
    public float timeToSpawn;

    /// <summary>
    /// curSpawn is overwritten every Update with childCount, so ChildKilled's decrement only lasts
    /// until the next frame.
    /// </summary>
    public int maxSpawn;
    public int curSpawn;
    /// <summary>
    /// Start adds 80 per level; for example, a base of 200 at level 5 becomes 600.
    /// </summary>
    public int health;

    public float distance;
    public float distanceToSpawn;

    public bool playerClose;

    public GameObject exitPortal;
    public GameObject camShake;

    public GameObject spawnedEnemy;

    public Color baseColor;

    public GameObject minimapCube;

    public bool isDead;

    /// <summary>
    /// ItemSpawn picks a random entry, so an empty array throws IndexOutOfRangeException on death.
    /// </summary>
    public Rigidbody2D[] itemDrops;

    public GameObject slashEffect;
    public GameObject bloodSpray;
    public GameObject slimeSpray;
    public GameObject slimeGroundSplat;

    public Animator anim;

    public Rigidbody2D headChunk;
    public Rigidbody2D armChunk;
    public Rigidbody2D legChunk;

    // Use this for initialization
    void Start ()
    {
        // Requires an object named NestsRemaining with enemyCount, objects tagged MainCamera and
        // Player, and a child named Cube_MM. Any missing one throws here.
        nestCount = GameObject.Find("NestsRemaining").GetComponent<enemyCount>();
        // baseColor is the resting tint that Hit restores after its red flash.
        GetComponent<SpriteRenderer>().color = baseColor;


        camShake = GameObject.FindGameObjectWithTag("MainCamera");
        target = GameObject.FindGameObjectWithTag("Player");
        player = target.GetComponent<PlayerMovement>();
        minimapCube = transform.Find("Cube_MM").gameObject;

        anim = GetComponent<Animator>();

        // Level scaling happens once; at level 3, points gain 30 and health gains 240.
        points += ScoreKeeper.level * 10;
        health += ScoreKeeper.level * 80;
	}

    void Awake()
    {


    }

    // Update is called once per frame
    void Update ()
    {
        distance = Vector3.Distance(transform.position, target.transform.position);
        // Spawned enemies are parented to the nest, so childCount is the live spawn count until
        // Destroyed detaches them.
        curSpawn = transform.childCount; //this transform

        if (distance <= distanceToSpawn)
        {
            playerClose = true;
        }
        else
        {
            playerClose = false;
        }

        // isDead stops the coroutine from starting again while health stays at or below 0 during
        // its 0.1 second wait.
        if (health <= 0 && !isDead)
        {
            isDead = true;
            StartCoroutine("Destroyed");
            
        }


        // Reads the count that enemyCount refreshes each frame; once set, this flag is not cleared
        // in this class.
        if (nestCount.amountOfNests == 1)
        {
            lastNestStanding = true;
        }


    }

    void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate is the fixed step, and this delay grows whether or not
        // the player is near.
        spawnTimerDelay += 1 * Time.deltaTime;

        if (playerClose)
        {
            if (spawnTimerDelay > timeToSpawn)
            {

                timer += 1 * Time.deltaTime;

                // With timeLimit 2, a spawn trigger fires about every 2 seconds of proximity. The
                // timer also resets when maxSpawn children exist, so a full nest waits a whole
                // interval after space frees up.
                if (timer >= timeLimit)
                {
                    if (curSpawn < maxSpawn)
                    {
                        timer = 0;
                        //anim spawn enemy

                        anim.SetTrigger("enemySpawn");
                    }
                    else
                    {
                        timer = 0;
                    }
                }

            }

        }

        else
        {
            return;
        }

    }

    /// <summary>
    /// Spawns slimeSpray at the nest with a random rotation around Z.
    /// </summary>
    void SlimeSpray()
    {
        Instantiate(slimeSpray, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
    }

    void SpawnEnemy()
    {
        GameObject spawnedEnemyClone = Instantiate(spawnedEnemy, transform.position, transform.rotation) as GameObject;
        // Parenting makes the new enemy count toward childCount and therefore toward maxSpawn.
        spawnedEnemyClone.transform.parent = transform;
    }

    /// <summary>
    /// The damage bonus follows the saved kill count for this nest's kind. Below 250 there is none
    /// (white), 250 to 499 adds 40 (cyan), 500 to 999 adds 80 (magenta), and 1000 or more adds 120
    /// (yellow). A missing key reads 0. For example, a 30-point hit on a slime nest with
    /// SlimeKilled at 600 removes 110 health and shows 110 in magenta.
    /// </summary>
    public void EnemyHit(int attackStrength)
    {
        

        if (toothyNest)
        {
            if (PlayerPrefs.GetInt("ToothyKilled") < 250)
            {
                health -= attackStrength;
                FloatingTextController.CreateFloatingText(attackStrength.ToString(), transform, Color.white);
            }

            if (PlayerPrefs.GetInt("ToothyKilled") >= 250 && PlayerPrefs.GetInt("ToothyKilled") < 500)
            {
                int newStrength = attackStrength + 40;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.cyan);

            }

            if (PlayerPrefs.GetInt("ToothyKilled") >= 500 && PlayerPrefs.GetInt("ToothyKilled") < 1000)
            {
                int newStrength = attackStrength + 80;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.magenta);

            }

            if (PlayerPrefs.GetInt("ToothyKilled") >= 1000)
            {
                int newStrength = attackStrength + 120;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.yellow);

            }

        }

        // Same tiers, counted by SnakeHeadKilled.
        if (snakeHeadNest)
        {
            if (PlayerPrefs.GetInt("SnakeHeadKilled") < 250)
            {
                health -= attackStrength;
                FloatingTextController.CreateFloatingText(attackStrength.ToString(), transform, Color.white);

            }

            if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 250 && PlayerPrefs.GetInt("SnakeHeadKilled") < 500)
            {
                int newStrength = attackStrength + 40;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.cyan);

            }

            if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 500 && PlayerPrefs.GetInt("SnakeHeadKilled") < 1000)
            {
                int newStrength = attackStrength + 80;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.magenta);

            }

            if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 1000)
            {
                int newStrength = attackStrength + 120;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.yellow);

            }
        }

        // Same tiers, counted by SlimeKilled.
        if (slimeNest)
        {
            if (PlayerPrefs.GetInt("SlimeKilled") < 250)
            {
                health -= attackStrength;
                FloatingTextController.CreateFloatingText(attackStrength.ToString(), transform, Color.white);

            }

            if (PlayerPrefs.GetInt("SlimeKilled") >= 250 && PlayerPrefs.GetInt("SlimeKilled") < 500)
            {
                int newStrength = attackStrength + 40;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.cyan);

            }

            if (PlayerPrefs.GetInt("SlimeKilled") >= 500 && PlayerPrefs.GetInt("SlimeKilled") < 1000)
            {
                int newStrength = attackStrength + 80;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.magenta);

            }

            if (PlayerPrefs.GetInt("SlimeKilled") >= 1000)
            {
                int newStrength = attackStrength + 120;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.yellow);

            }
        }

        // Same tiers, counted by DiseasedKilled.
        if (diseasedNest)
        {
            if (PlayerPrefs.GetInt("DiseasedKilled") < 250)
            {
                health -= attackStrength;
                FloatingTextController.CreateFloatingText(attackStrength.ToString(), transform, Color.white);

            }

            if (PlayerPrefs.GetInt("DiseasedKilled") >= 250 && PlayerPrefs.GetInt("DiseasedKilled") < 500)
            {
                int newStrength = attackStrength + 40;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.cyan);

            }

            if (PlayerPrefs.GetInt("DiseasedKilled") >= 500 && PlayerPrefs.GetInt("DiseasedKilled") < 1000)
            {
                int newStrength = attackStrength + 80;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.magenta);

            }

            if (PlayerPrefs.GetInt("DiseasedKilled") >= 1000)
            {
                int newStrength = attackStrength + 120;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.yellow);

            }
        }

        // Same tiers, counted by DevourerKilled.
        if (devourerNest)
        {
            if (PlayerPrefs.GetInt("DevourerKilled") < 250)
            {
                health -= attackStrength;
                FloatingTextController.CreateFloatingText(attackStrength.ToString(), transform, Color.white);

            }

            if (PlayerPrefs.GetInt("DevourerKilled") >= 250 && PlayerPrefs.GetInt("DevourerKilled") < 500)
            {
                int newStrength = attackStrength + 40;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.cyan);

            }

            if (PlayerPrefs.GetInt("DevourerKilled") >= 500 && PlayerPrefs.GetInt("DevourerKilled") < 1000)
            {
                int newStrength = attackStrength + 80;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.magenta);

            }

            if (PlayerPrefs.GetInt("DevourerKilled") >= 1000)
            {
                int newStrength = attackStrength + 120;

                health -= newStrength;
                FloatingTextController.CreateFloatingText(newStrength.ToString(), transform, Color.yellow);

            }
        }

        // Slash and blood effects appear on every hit, even one that drops health to 0; Update
        // starts the death sequence on its next frame.
        Instantiate(slashEffect, transform.position, Quaternion.Euler(Random.Range(0, 360),0,0));
        Instantiate(bloodSpray, transform.position, Quaternion.Euler(Random.Range(0, 360), 0, 0));

        // Started by name, so rapid hits can overlap, and each run restores baseColor after 0.1
        // second.
        StartCoroutine("Hit");
    }

    /// <summary>
    /// Resetting spawnTimerDelay makes the nest wait timeToSpawn seconds before spawning again.
    /// </summary>
    void ChildKilled()
    {
        curSpawn--; //when a child dies
        spawnTimerDelay = 0f;
    }

    void EnemyChunks()
    {
        //spawn body parts

        float x1 = Random.Range(-1f, 1f);
        float y1 = Random.Range(-1f, 1f);
        float z1 = 0;
        float force1 = Random.Range(5f, 10f);
        Vector3 throwDirection1 = new Vector3(x1, y1, z1);

        //head
        Rigidbody2D clone = Instantiate(headChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
        // Each chunk gets its own direction with components from -1 to 1, times a factor from 5 to
        // 10. Its speed therefore ranges from 0 up to about 14.
        clone.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(5f, 10f);

        //arm
        Rigidbody2D cloneTwo = Instantiate(armChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
        cloneTwo.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(5f, 10f);

        //leg
        Rigidbody2D cloneOther = Instantiate(legChunk, transform.position, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
        cloneOther.velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Random.Range(5f, 10f);
    }

    void ItemSpawn()
    {
        Rigidbody2D clone = itemDrops[Random.Range(0, itemDrops.Length)];

        float x = Random.Range(-1f, 1f);
        float y = Random.Range(-1f, 1f);
        float z = 0;
        float force = Random.Range(2f, 5f);

        Vector3 throwDirection = new Vector3(x, y, z);

        // The loop runs once, so one random item drops. It is thrown with a direction of length up
        // to about 1.41 and force 2 to 5.
        for (int i = 0; i < 1; i++)
        {
            clone = Instantiate(itemDrops[Random.Range(0, itemDrops.Length)], transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)) );
            clone.velocity = throwDirection * force;
        }
    }

    IEnumerator Hit()
    {
        // Red flash, camera shake and the MonsterHit clip from Resources mark each hit.
        GetComponent<SpriteRenderer>().color = Color.red;
        camShake.SendMessage("EnvShake", SendMessageOptions.DontRequireReceiver);

        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("MonsterHit"), transform.position, 0.15F);


        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = baseColor;

    }

    IEnumerator Destroyed()
    {
        Destroy(minimapCube);
        // Detaching first keeps spawned enemies alive, since destroying a parent also destroys its
        // children.
        transform.DetachChildren();

        camShake.SendMessage("CriticalShake", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.1f);

        

        GameObject deathEffect = Resources.Load("DeathEffect") as GameObject;
        Instantiate(deathEffect, transform.position, Quaternion.Euler(-90, 0, 0));

        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("MonsterDeath"), transform.position, 0.35F);

        ScoreKeeper.showComboPanel = true;
        ScoreKeeper.comboAmount++;
        ScoreKeeper.comboSlider.value = 100;
        // The combo is incremented before scoring. For example, 50 points with a previous combo of
        // 2 adds 150.
        ScoreKeeper.score += points * ScoreKeeper.comboAmount;

        //extra health on kill with blood cult relic

        if (player.hasBloodRelic && player.accessoryRank == 1)
        {
            // Blood relic healing per kill depends on accessoryRank. Rank 1 heals 4, 2 heals 8, 3
            // heals 12, 4 heals 18, 5 heals 24 and 6 heals 40; other ranks heal nothing, and no
            // cap is applied here.
            FloatingTextController.CreateFloatingText("+4", player.transform, Color.green);
            player.health += 4;

        }

        if (player.hasBloodRelic && player.accessoryRank == 2)
        {
            FloatingTextController.CreateFloatingText("+8", player.transform, Color.green);
            player.health += 8;

        }

        if (player.hasBloodRelic && player.accessoryRank == 3)
        {
            FloatingTextController.CreateFloatingText("+12", player.transform, Color.green);
            player.health += 12;

        }

        if (player.hasBloodRelic && player.accessoryRank == 4)
        {
            FloatingTextController.CreateFloatingText("+18", player.transform, Color.green);
            player.health += 18;

        }

        if (player.hasBloodRelic && player.accessoryRank == 5)
        {
            FloatingTextController.CreateFloatingText("+24", player.transform, Color.green);
            player.health += 24;

        }

        if (player.hasBloodRelic && player.accessoryRank == 6)
        {
            FloatingTextController.CreateFloatingText("+40", player.transform, Color.green);
            player.health += 40;

        }


        // Triggers OnDestroy, which sees isDead set and drops the loot.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Drops happen only when the nest died, not when a scene unload destroys it.
        if (isDead)
        {
            // Drops are spawned at the nest's last position.
            ItemSpawn();
            EnemyChunks();
        }
    }
}
