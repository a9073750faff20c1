/*
 * Each frame, counts the objects tagged EnemyNest, writes that count into a text found by name in
 * Start, and shows the level-end portal once the count reaches zero. Start also turns on the
 * explosion volume when doesExplode is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortalController : MonoBehaviour
{
    public GameObject levelEndPortal;
    public GameObject radarArrow;
    public Text count;
    public Text floor;
    public int floorLevel;
    public GameObject[] getCount;
    public int amountOfNests;
    public bool floorCleared;
    public bool doesExplode;
    public GameObject explosionVolume;

    // Use this for initialization
    void Start ()
    {
        // Both texts are looked up by scene object name, so whatever was assigned in the Inspector
        // is replaced.
        count = GameObject.Find("NestsRemaining").GetComponent<Text>();
        floor = GameObject.Find("DungeonFloor").GetComponent<Text>();

        if (doesExplode)
        {
            explosionVolume.SetActive(true); 
        }
    }

    // Update is called once per frame
    void Update ()
    {
        getCount = GameObject.FindGameObjectsWithTag("EnemyNest");
        amountOfNests = getCount.Length;
        count.text = "Nests remaining: " + amountOfNests;

        // Zero or fewer covers a floor with no nests at all, so the portal shows on the first
        // frame.
        if(amountOfNests <= 0)
        {
            floorCleared = true;
        }

        // Nothing in this class sets floorCleared back to false, so the portal stays on once the
        // count has reached zero.
        if (floorCleared == true)
        {
            levelEndPortal.SetActive(true);
        }

        else
        {
            levelEndPortal.SetActive(false);
        }
    }
}
