/*
 * Toggles a fullscreen map by enlarging the minimap camera's view, from a button click or the
 * ShowMap input. The pause zone, minimap camera, control rig and player are found by name in Start
 * and again in OnLevelWasLoaded.
 */
using UnityEngine;

public class miniMapButton : MonoBehaviour {
    public Camera miniMapCam;
    public GameObject CFRig;
    public GameObject fullscreenMap;
    public pauseScript pauseButton;
    public bool showMap;
    public PlayerMovement player;

    void OnLevelWasLoaded()
    {
        pauseButton = GameObject.Find("PauseZone").GetComponent<pauseScript>();
        miniMapCam = GameObject.Find("MiniMap_Camera").GetComponent<Camera>();
        CFRig = GameObject.Find("CF2-Rig");
        player = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }

    // Use this for initialization
    void Start () {
        showMap = false;
        pauseButton = GameObject.Find("PauseZone").GetComponent<pauseScript>();
        miniMapCam = GameObject.Find("MiniMap_Camera").GetComponent<Camera>();
        CFRig = GameObject.Find("CF2-Rig");
        player = GameObject.Find("Player").GetComponent<PlayerMovement>();

    }
	
	// Update is called once per frame
	void Update () {
        // Disabling the Button blocks clicks while paused; the input path below checks paused and
        // isDead itself.
        if (pauseButton.paused == true){
            GetComponent<UnityEngine.UI.Button>().enabled = false;
        }
        else if(pauseButton.paused == false){
            GetComponent<UnityEngine.UI.Button>().enabled = true;
        }

        if (Input.GetButtonDown("ShowMap") && pauseButton.paused != true && player.isDead != true)
        {
            ShowFullscreenMap();
        }
	}

    public void ShowFullscreenMap()
    {
        // showMap is the only state, so each call flips the view: opening freezes time and widens
        // the camera from size 20 to 50, closing undoes both.
        showMap = !showMap;
        if (showMap == true)
        {
            Time.timeScale = 0f;
            fullscreenMap.SetActive(true);
            miniMapCam.orthographicSize = 50;
            CFRig.SetActive(false);

        }
        else if (showMap == false)
        {
            Time.timeScale = 1f;
            miniMapCam.orthographicSize = 20;
            fullscreenMap.SetActive(false);
            CFRig.SetActive(true);
        }
    }

}
