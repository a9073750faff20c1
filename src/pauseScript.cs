/*
 * Pauses the game by freezing time, hiding the control rig and showing the player status canvas,
 * and undoes this on the next call. Only an instance with isPauseToggle set reads input or applies
 * those effects. It reads the map button's showMap to refuse pausing and to disable its own button
 * while the map is open, while the map button reads paused the same way, so each view blocks the
 * other. References are found by name in Start and again after each level load.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour {
    public bool paused;
    public bool minimapShown;
    public miniMapButton mapButton;
    public GameObject camShake;
    public GameObject player;
    public GameObject CFRig;
    public GameObject playerStats;

    //item info canv
    public UnityEngine.UI.Text itemNameInv;
    public Canvas itemInfoCanvas;
    public bool soundOn;
    public bool shakeOn;
    public bool isPauseToggle;
    public bool isAudioToggle;
    public bool isShakeToggle;
    public UnityEngine.UI.Toggle defaultButton;
    public GameObject shakePanel;



    // Use this for initialization
    void Start () {
        paused = false;
        mapButton = GameObject.Find("MiniMapButton").GetComponent<miniMapButton>();
        camShake = GameObject.Find("Main Camera");
        CFRig = GameObject.Find("CF2-Rig");
        playerStats = GameObject.Find("PlayerStatusCanvas");
        itemInfoCanvas = GameObject.Find("ItemInfoCanvas").GetComponent<Canvas>();
        player = GameObject.Find("Player");
    }
    void OnLevelWasLoaded()
    {
        paused = false;
        mapButton = GameObject.Find("MiniMapButton").GetComponent<miniMapButton>();
        camShake = GameObject.Find("Main Camera");
        CFRig = GameObject.Find("CF2-Rig");
        playerStats = GameObject.Find("PlayerStatusCanvas");
        itemInfoCanvas = GameObject.Find("ItemInfoCanvas").GetComponent<Canvas>();
        player = GameObject.Find("Player");
    }
    //SET PAUSED STATE
    void Update() {


        if (isPauseToggle == true)
        {
            // GetButtonDown is true for one frame only, so one press toggles once.
            if (Input.GetButtonDown("Pause") && mapButton.showMap == false)
            {
                Pause();
            }

            if (mapButton.showMap == true)
            {
                GetComponent<UnityEngine.UI.Button>().enabled = false;
            }
            else {
                GetComponent<UnityEngine.UI.Button>().enabled = true;
            }
        }






    }
    //PAUSE BUTTON
    public void Pause()
    {
        // paused flips even without isPauseToggle, but only a pause-toggle instance applies the
        // effects.
        paused = !paused;
        if (isPauseToggle == true)
        {
            if (paused == true)
            {
                Time.timeScale = 0f;
                CFRig.SetActive(false);
                playerStats.GetComponent<Canvas>().enabled = true;
                // The ShakeToggle is found by name on each call and selected, giving menu
                // navigation a starting option; on resume it is selected before being made
                // non-interactable.
                defaultButton = GameObject.Find("ShakeToggle").GetComponent<UnityEngine.UI.Toggle>();
                defaultButton.interactable = true;
                defaultButton.Select();
                itemInfoCanvas.enabled = false;
            }
            else if (paused == false)
            {
                Time.timeScale = 1f;
                CFRig.SetActive(true);
                defaultButton = GameObject.Find("ShakeToggle").GetComponent<UnityEngine.UI.Toggle>();
                defaultButton.Select();
                defaultButton.interactable = false;
                playerStats.GetComponent<Canvas>().enabled = false;
            }
        }
    }


}
