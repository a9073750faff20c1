using UnityEngine;

public class maxMoveSpeedCheck : MonoBehaviour {
    public GameObject moveUpgrade;
    // Use this for initialization
    void Start () {
        // Hides the move-speed upgrade once 40 bonus moves are stored. A missing key reads as 0,
        // so the upgrade shows.
        if (PlayerPrefs.GetInt("BonusMoveCount") >= 40)
        {
            moveUpgrade.SetActive(false);
        }
        else
        {
            moveUpgrade.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
