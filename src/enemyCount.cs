/*
 * Shows how many objects tagged EnemyNest remain, recounting them every frame. In a dungeon or
 * debug room, once none are left, it spawns one exit laser beside the player. enemyNest also reads
 * amountOfNests to notice when it is the last nest.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyCount : MonoBehaviour {


    public Text count;

    public BoardCreator gm;

    public GameObject player;
    public GameObject[] getCount;
    public GameObject exitLaser;
    public GameObject exitPortal;
    public GameObject camShake;

    public int amountOfNests;

    public bool floorCleared;
    public bool isOutline;
    public bool spawned;

    // Use this for initialization
    void Start () {

        gm = GameObject.Find("GameManager").GetComponent<BoardCreator>();

        count = gameObject.GetComponent<Text>();
        camShake = GameObject.Find("Main Camera");

        player = GameObject.Find("Player");
    }
	
	// Update is called once per frame
	void Update () {

        getCount = GameObject.FindGameObjectsWithTag("EnemyNest");
        amountOfNests = getCount.Length;

        count.text = "Nests remaining: " + (amountOfNests).ToString();

            // Clearing the floor only matters in dungeon or debug-room boards; the counter text
            // updates everywhere.
            if (gm.dungeon || gm.debugRoom)
            {
                if (amountOfNests <= 0)
                {
                    floorCleared = true;
                }

                // isOutline blocks the exit entirely, and spawned limits it to a single laser.
                if (floorCleared && !isOutline && !spawned)
                {
                    SummonExit();

                }
            }
	}

    void SummonExit()
    {
        spawned = true; //one time spawn it

        //determine where to summon
        if (player.GetComponent<PlayerMovement>().outerWallOnRight != true)
        {
            // The laser is placed 3 units along this object's right axis, and mirrored to the left
            // when the player reports an outer wall on the right.
            Instantiate(exitLaser, player.transform.position + transform.right * 3, Quaternion.identity);
        }

        if (player.GetComponent<PlayerMovement>().outerWallOnRight == true)
        {
            Instantiate(exitLaser, player.transform.position + -transform.right * 3, Quaternion.identity);
        }

    }
}
