using UnityEngine;

/// <summary>
/// Sound and shake option toggles. PlayerPrefs is the stored state: a value of 0 means on.
/// </summary>
public class optionToggles : MonoBehaviour {
    public GameObject camShake;
    public GameObject player;
    public GameObject CFRig;
    public GameObject playerStats;

    //item info canv
    public Canvas itemInfoCanvas;
    public bool soundOn;
    public bool shakeOn;
    public bool isPauseToggle;
    public bool isAudioToggle;
    public bool isShakeToggle;



    // Use this for initialization
    void Start () {
        camShake = GameObject.FindGameObjectWithTag("MainCamera");
        CFRig = GameObject.Find("CF2-Rig");
        playerStats = GameObject.Find("PlayerStatusCanvas");
        itemInfoCanvas = GameObject.Find("ItemInfoCanvas").GetComponent<Canvas>();
        player = GameObject.Find("Player");
        soundOn = PlayerPrefs.GetInt("Sound") == 0;
        shakeOn = PlayerPrefs.GetInt("Shake") == 0;
    }

    void OnLevelWasLoaded()
    {
        camShake = GameObject.FindGameObjectWithTag("MainCamera");
    }
	
	// Update is called once per frame
	void Update () {


        // Applied every frame, so the toggle's visuals and the volume always follow the stored
        // pref. A missing key reads as 0, so sound defaults to on.
        if (isAudioToggle == true)
        {
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                AudioListener.volume = 1f;
                GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            }
            else
            {
                AudioListener.volume = 0f;
                GetComponent<UnityEngine.UI.Toggle>().isOn = false;
            }
        }

        if (isShakeToggle == true)
        {
            if (PlayerPrefs.GetInt("Shake") == 0)
            {
                GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            }
            else
            {
                GetComponent<UnityEngine.UI.Toggle>().isOn = false;
            }
        }
	}

    public void AudioToggle()
    {
        // soundOn starts from the stored pref, so each click flips what the pref holds.
        soundOn = !soundOn;
        if (soundOn == true)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        else if (soundOn == false)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    public void ShakeToggle()
    {
        shakeOn = !shakeOn;
        if (shakeOn == true)
        {
            // The same message is sent in both branches, so the receiver flips its own shake
            // state and stores it; the pref stored next, here, is the one that stands.
            camShake.SendMessage("ShakeToggle", SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.SetInt("Shake", 0);
        }
        else if (shakeOn == false)
        {
            camShake.SendMessage("ShakeToggle", SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.SetInt("Shake", 1);
        }
    }


}
