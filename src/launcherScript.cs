/*
 * Every frame, shows the three launch points when the player's hasSoulLauncher flag is set and
 * hides them otherwise; the player is found by the name Player in Start.
 */
using UnityEngine;

public class launcherScript : MonoBehaviour {
    public GameObject launchPoint_R;
    public GameObject launchPoint_L;
    public GameObject launchPoint_T;
    public PlayerMovement playerStats;
	// Use this for initialization
	void Start () {
        playerStats = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}
	
	// Update is called once per frame
	void Update () {
	    if (playerStats.hasSoulLauncher) {
            launchPoint_R.SetActive(true);
            launchPoint_L.SetActive(true);
            launchPoint_T.SetActive(true);
        }
        else {
            launchPoint_R.SetActive(false);
            launchPoint_L.SetActive(false);
            launchPoint_T.SetActive(false);
        }
	}
}
