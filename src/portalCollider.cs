/*
 * Moves the player between scenes when they walk into a portal. Each frame, Update sets the store
 * and boss-room flags from the static ScoreKeeper.level, using a beta table or a full table. It
 * also gates the start-room shortcut on the player holding a weapon. On contact, OnTriggerEnter2D
 * picks a coroutine from those flags. The coroutine starts the fade on the ScoreKeeper object,
 * waits the time that fade returns, and then loads a scene picked from the level. The flags are
 * only current if Update has run before the trigger.
 */
using UnityEngine;
using System.Collections;

public class portalCollider : MonoBehaviour
{
    public ScoreKeeper scoreKeeper;
    public PlayerMovement player;
    public GameObject CFRig;
    public GameObject stairBlock;
    public bool portalToStore;
    public bool portalToBossRoom;
    public bool startRoomShortcutPortal;
    public bool bossPortal;
    public int bossNumber;
    public int dungeonFloorPortalValue;

    // Use this for initialization
    void Start ()
    {
        // Start needs an object named ScoreKeeper, one named CF2-Rig and a Player-tagged object
        // with PlayerMovement to be present.
        scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
        CFRig = GameObject.Find("CF2-Rig");
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // In the full game, levels 3, 6, 12, 15 and so on lead to the store, and every ninth level
        // from 9 to 36 leads to a boss. The two lists share no level, so at most one flag is true.
        if (scoreKeeper.isBeta == false)
        {
            if (ScoreKeeper.level == 3 || ScoreKeeper.level == 6 || ScoreKeeper.level == 12 || ScoreKeeper.level == 15 || ScoreKeeper.level == 21 ||
                ScoreKeeper.level == 24 || ScoreKeeper.level == 30 || ScoreKeeper.level == 33 || ScoreKeeper.level == 39 || ScoreKeeper.level == 42 || ScoreKeeper.level == 45)
            {
                portalToStore = true;
            }

            else
            {
                portalToStore = false;
            }

            if (ScoreKeeper.level == 9 || ScoreKeeper.level == 18 || ScoreKeeper.level == 27 || ScoreKeeper.level == 36)
            {
                portalToBossRoom = true;
            }

            else
            {
                portalToBossRoom = false;
            }
        }

        // The beta table has one store exit, after level 3, and one boss exit, after level 6.
        if (scoreKeeper.isBeta == true)
        {
            if (ScoreKeeper.level == 3)
            {
                portalToStore = true;
            }

            else
            {
                portalToStore = false;
            }

            if (ScoreKeeper.level == 6)
            {
                portalToBossRoom = true;
            }

            else
            {
                portalToBossRoom = false;
            }
        }

        // Until the player has a weapon, the stair block is shown and the trigger collider is off,
        // so this portal cannot fire.
        if (startRoomShortcutPortal)
        {
            if (player.hasWeapon == false)
            {
                stairBlock.SetActive(true);
                GetComponent<BoxCollider2D>().enabled = false;
            }

            if (player.hasWeapon == true)
            {
                GetComponent<BoxCollider2D>().enabled = true;
                stairBlock.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A shortcut portal takes LevelSkip or BossSkip below, not NextLevel.
        if (other.CompareTag("Player") && portalToStore == true  && portalToBossRoom == false)
        {
            CFRig = GameObject.Find("CF2-Rig");
            CFRig.SetActive(false);

            // levelExit is set before the coroutine starts, so the player is flagged during the
            // whole fade.
            player.levelExit = true;
            StartCoroutine(LoadStore());
        }

        if (other.CompareTag("Player") && portalToStore == false  && portalToBossRoom == false && startRoomShortcutPortal == false)
        {
            CFRig = GameObject.Find("CF2-Rig");
            CFRig.SetActive(false);

            player.levelExit = true;
            StartCoroutine(NextLevel());
        }

        if (other.CompareTag("Player") && portalToStore == false  && portalToBossRoom == true && startRoomShortcutPortal == false)
        {
            CFRig = GameObject.Find("CF2-Rig");
            CFRig.SetActive(false);

            player.levelExit = true;
            StartCoroutine(LoadBossRoom());
        }

        if (other.CompareTag("Player") && startRoomShortcutPortal == true && player.hasWeapon == true && bossPortal == false)
        {
            player.levelExit = true;
            // The shortcut branches leave CF2-Rig alone here; LevelSkip and BossSkip turn it off
            // themselves.
            Everyplay.StartRecording();
            StartCoroutine(LevelSkip());
        }

        if (other.CompareTag("Player") && startRoomShortcutPortal == true && player.hasWeapon == true && bossPortal == true)
        {
            player.levelExit = true;
            Everyplay.StartRecording();
            StartCoroutine(BossSkip());
        }
    }

    /// <summary>
    /// Advances one floor after the fade and loads the dungeon scene for the new level. Each
    /// dungeon spans nine levels.
    /// </summary>
    IEnumerator NextLevel()
    {

        // BeginFade's return value is the wait used before the scene load.
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        // The increment comes after the wait, so the scene is chosen for the new level. For
        // example, 9 becomes 10 and loads Dungeon 2, while 8 becomes 9 and stays in Dungeon 1.
        ScoreKeeper.level += 1;

        if (scoreKeeper.isBeta == false)
        {
            if (ScoreKeeper.level <= 9)
            {
                Application.LoadLevel("Dungeon 1");
            }

            if (ScoreKeeper.level >= 10 && ScoreKeeper.level <= 18)
            {

                Application.LoadLevel("Dungeon 2");
            }

            if (ScoreKeeper.level >= 19 && ScoreKeeper.level <= 27)
            {
                Application.LoadLevel("Dungeon 3");
            }

            if (ScoreKeeper.level >= 28 && ScoreKeeper.level <= 36)
            {
                Application.LoadLevel("Dungeon 4");
            }

            if (ScoreKeeper.level >= 37)
            {
                Application.LoadLevel("Dungeon 5");
            }
        }

        // In beta, only levels up to 6 load a scene from here; a higher level loads nothing.
        if (scoreKeeper.isBeta == true && ScoreKeeper.level <= 6)
        {
            Application.LoadLevel("Dungeon 1");
        }

        CFRig.SetActive(false);
    }

    /// <summary>
    /// The level is left unchanged, so the floor count resumes from the same value after the store.
    /// </summary>
    IEnumerator LoadStore()
    {
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
        CFRig.SetActive(false);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("Store");
    }

    /// <summary>
    /// The level is not advanced here. Only an exact 9, 18, 27 or 36 (or 6 in beta) picks a boss
    /// scene; any other value loads nothing.
    /// </summary>
    IEnumerator LoadBossRoom()
    {
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
        CFRig.SetActive(false);
        yield return new WaitForSeconds(fadeTime);

        if (scoreKeeper.isBeta == false)
        {
            if (ScoreKeeper.level == 9)
            {
                Application.LoadLevel("BossLevel001");
            }

            if (ScoreKeeper.level == 18)
            {
                Application.LoadLevel("BossLevel002");
            }

            if (ScoreKeeper.level == 27)
            {
                Application.LoadLevel("BossLevel003");
            }

            if (ScoreKeeper.level == 36)
            {
                Application.LoadLevel("BossLevel004");
            }
        }

        if (scoreKeeper.isBeta == true && ScoreKeeper.level == 6)
        {
            Application.LoadLevel("BossLevel001");
        }
    }

    /// <summary>
    /// The boss floor is nine times bossNumber, so 3 sets level 27 and loads BossLevel003. A
    /// bossNumber outside 1 to 4 loads no scene.
    /// </summary>
    IEnumerator BossSkip()
    {
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
        CFRig.SetActive(false);
        yield return new WaitForSeconds(fadeTime);

        if (bossNumber == 1)
        {
            ScoreKeeper.level = 9;
            Application.LoadLevel("BossLevel001");
        }

        if (bossNumber == 2)
        {
            ScoreKeeper.level = 18;
            Application.LoadLevel("BossLevel002");
        }

        if (bossNumber == 3)
        {
            ScoreKeeper.level = 27;
            Application.LoadLevel("BossLevel003");
        }

        if (bossNumber == 4)
        {
            ScoreKeeper.level = 36;
            Application.LoadLevel("BossLevel004");
        }
    }

    /// <summary>
    /// The level is set before the fade, with no increment and no beta check. For example,
    /// dungeonFloorPortalValue 19 loads Dungeon 3.
    /// </summary>
    IEnumerator LevelSkip()
    {
        ScoreKeeper.level = dungeonFloorPortalValue;
        CFRig.SetActive(false);
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        if (ScoreKeeper.level <= 9)
        {
            Application.LoadLevel("Dungeon 1");
        }

        if (ScoreKeeper.level >= 10 && ScoreKeeper.level <= 18)
        {
            Application.LoadLevel("Dungeon 2");
        }

        if (ScoreKeeper.level >= 19 && ScoreKeeper.level <= 27)
        {
            Application.LoadLevel("Dungeon 3");
        }

        if (ScoreKeeper.level >= 28 && ScoreKeeper.level <= 36)
        {
            Application.LoadLevel("Dungeon 4");
        }

        if(ScoreKeeper.level >= 37)
        {
            Application.LoadLevel("Dungeon 5");
        }
    }
}
