/*
 * A Unity component on a 2D trigger object lets the player, while inside its trigger, press Action
 * through either ControlFreak2's CF2Input or Unity's Input to show Everyplay or reveal the
 * bestiary canvas, depending on which load flag the instance has set. Start looks up the bestiary
 * canvas and five bonus bars by scene object name and caches each bar's Slider and fill Image. The
 * trigger callbacks keep canInteract and the Animator's "playerInRange" bool in step with the
 * player's presence. Every frame Update copies saved stats from PlayerPrefs into Text labels when
 * bestiaryLoad is set, and always recolors and refills the five bonus bars from their kill counts.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

public class interactiveMenuItems : MonoBehaviour
{
    /// <summary>
    /// Written only by the trigger callbacks; every Action check in Update requires it.
    /// </summary>
    public bool canInteract;
    public bool gameCenterLoad;
    /// <summary>
    /// Each flag picks what an Action press does on this instance, and both may act in the same
    /// frame if both are set.
    /// </summary>
    public bool everyplayLoad;
    public bool bestiaryLoad;

    public bool playerInRange;

    /// <summary>
    /// Replaced in Start by the Animator on this same GameObject, so any Inspector value is
    /// discarded.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Start reassigns all of these by GameObject.Find, which finds only active objects, so each
    /// named object must be active when Start runs or the chained GetComponent calls throw.
    /// </summary>
    [Header("Bestiary Variables Here")]
    public GameObject bestiary;
    public GameObject toothyBonusBar;
    public Slider toothyBonusSlider;
    public Image toothyBonusFill;

    public GameObject slimeBonusBar;
    public Slider slimeBonusSlider;
    public Image slimeBonusFill;

    public GameObject snakeHeadBonusBar;
    public Slider snakeHeadBonusSlider;
    public Image snakeHeadBonusFill;

    public GameObject diseasedBonusBar;
    public Slider diseasedBonusSlider;
    public Image diseasedBonusFill;

    public GameObject devourerBonusBar;
    public Slider devourerBonusSlider;
    public Image devourerBonusFill;

    public Toggle defaultButton;


    private void Start()
    {
        bestiary = GameObject.Find("BestiaryCanvas");
        toothyBonusBar = GameObject.Find("ToothyBonusBar");
        slimeBonusBar = GameObject.Find("SlimeBonusBar");
        snakeHeadBonusBar = GameObject.Find("SnakeHeadBonusBar");
        diseasedBonusBar = GameObject.Find("DiseasedBonusBar");
        devourerBonusBar = GameObject.Find("DevourerBonusBar");

        // Each fill Image is looked up as its own named object, separately from its bar.
        toothyBonusFill = GameObject.Find("ToothyBonusFill").GetComponent<Image>();
        slimeBonusFill = GameObject.Find("SlimeBonusFill").GetComponent<Image>();
        snakeHeadBonusFill = GameObject.Find("SnakeHeadBonusFill").GetComponent<Image>();
        diseasedBonusFill = GameObject.Find("DiseasedBonusFill").GetComponent<Image>();
        devourerBonusFill = GameObject.Find("DevourerBonusFill").GetComponent<Image>();

        // These need the bar lookups above to have run first, since each Slider lives on its bar
        // object itself.
        toothyBonusSlider = toothyBonusBar.GetComponent<Slider>();
        slimeBonusSlider = slimeBonusBar.GetComponent<Slider>();
        snakeHeadBonusSlider = snakeHeadBonusBar.GetComponent<Slider>();
        diseasedBonusSlider = diseasedBonusBar.GetComponent<Slider>();
        devourerBonusSlider = devourerBonusBar.GetComponent<Slider>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Only the flag is set here; the animator bool is first set by the OnTriggerStay2D call that
    /// follows.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            canInteract = true;
        }
    }

    /// <summary>
    /// Reasserting both values while the player stays keeps them true for as long as the trigger
    /// overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            canInteract = true;
            anim.SetBool("playerInRange", true);
        }
    }

    /// <summary>
    /// Clears both, so Action presses stop working as soon as the player leaves.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            canInteract = false;
            anim.SetBool("playerInRange", false);
        }
    }
    void Update()
    {

        // && binds tighter than ||, so this is (CF2 press, in range, flag set) or (Unity press, in
        // range, flag set), and a press seen by both input systems in one frame still calls Show
        // once.
        if (CF2Input.GetButtonDown("Action") && canInteract && everyplayLoad || Input.GetButtonDown("Action") && canInteract && everyplayLoad)
        {
            Everyplay.Show();
        }


        // Only the Canvas component is enabled, and nothing in this class disables it again.
        if (CF2Input.GetButtonDown("Action") && canInteract && bestiaryLoad || Input.GetButtonDown("Action") && canInteract && bestiaryLoad)
        {
            bestiary.GetComponent<Canvas>().enabled = true;
        }

        // This block runs every frame while bestiaryLoad is set, not only while the canvas is
        // showing, and it repeats all eighteen name lookups each time, so every label must exist
        // and be active or GetComponent throws.
        if (bestiaryLoad)
        {
            Text monster1Count = GameObject.Find("ToothyDeathCount").GetComponent<Text>();
            Text monster2Count = GameObject.Find("SlimeDeathCount").GetComponent<Text>();
            Text monster3Count = GameObject.Find("SnakeHeadDeathCount").GetComponent<Text>();
            Text monster4Count = GameObject.Find("DiseasedDeathCount").GetComponent<Text>();
            Text monster5Count = GameObject.Find("ScreamerDeathCount").GetComponent<Text>();
            Text monster6Count = GameObject.Find("RogueToothyDeathCount").GetComponent<Text>();
            Text monster7Count = GameObject.Find("RogueSnakeHeadDeathCount").GetComponent<Text>();
            Text monster8Count = GameObject.Find("DevourerDeathCount").GetComponent<Text>();
            Text monster9Count = GameObject.Find("WretchDeathCount").GetComponent<Text>();
            Text monster10Count = GameObject.Find("SquandererDeathCount").GetComponent<Text>();
            Text monster11Count = GameObject.Find("WalleyeDeathCount").GetComponent<Text>();

            Text monsterTotalKillCount = GameObject.Find("TotalKillCount").GetComponent<Text>();
            Text monsterTotalDeathCount = GameObject.Find("DeathCount_Amount").GetComponent<Text>();
            Text monsterTotalObjectsBrokenCount = GameObject.Find("ObjectsBroken_Amount").GetComponent<Text>();
            Text monsterTotalFurthestDepthCount = GameObject.Find("FurthestDepth_Amount").GetComponent<Text>();
            Text monsterTotalHighestComboCount = GameObject.Find("HighestCombo_Amount").GetComponent<Text>();
            Text monsterTotalHighscoreCount = GameObject.Find("Highscore_Amount").GetComponent<Text>();
            Text monsterTotalCoinsCount = GameObject.Find("TotalCoins_Amount").GetComponent<Text>();

            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save shows 0 everywhere;
            // label names and keys differ in order, e.g. RogueToothyDeathCount shows
            // ToothyRogueKilled.
            monster1Count.text = PlayerPrefs.GetInt("ToothyKilled").ToString();
            monster2Count.text = PlayerPrefs.GetInt("SlimeKilled").ToString();
            monster3Count.text = PlayerPrefs.GetInt("SnakeHeadKilled").ToString();
            monster4Count.text = PlayerPrefs.GetInt("DiseasedKilled").ToString();
            monster5Count.text = PlayerPrefs.GetInt("ScreamerKilled").ToString();
            monster6Count.text = PlayerPrefs.GetInt("ToothyRogueKilled").ToString();
            monster7Count.text = PlayerPrefs.GetInt("SnakeHeadRogueKilled").ToString();
            monster8Count.text = PlayerPrefs.GetInt("DevourerKilled").ToString();
            monster9Count.text = PlayerPrefs.GetInt("WretchKilled").ToString();
            monster10Count.text = PlayerPrefs.GetInt("SquandererKilled").ToString();
            monster11Count.text = PlayerPrefs.GetInt("WalleyeKilled").ToString();

            monsterTotalFurthestDepthCount.text = PlayerPrefs.GetInt("FurthestDungeonLevel").ToString();
            monsterTotalObjectsBrokenCount.text = PlayerPrefs.GetInt("Breakable").ToString();
            monsterTotalDeathCount.text = PlayerPrefs.GetInt("PlayerDeath").ToString();
            monsterTotalHighestComboCount.text = PlayerPrefs.GetInt("HighestCombo").ToString();
            monsterTotalHighscoreCount.text = PlayerPrefs.GetInt("Highscore").ToString();
            monsterTotalCoinsCount.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            monsterTotalKillCount.text = PlayerPrefs.GetInt("MonstersKilled").ToString();

        }

        // Runs every frame regardless of the load flags; Slider clamps the value to its own min
        // and max, so counts beyond maxValue still draw a full bar.
        toothyBonusSlider.value = PlayerPrefs.GetInt("ToothyKilled");
        slimeBonusSlider.value = PlayerPrefs.GetInt("SlimeKilled");
        snakeHeadBonusSlider.value = PlayerPrefs.GetInt("SnakeHeadKilled");
        diseasedBonusSlider.value = PlayerPrefs.GetInt("DiseasedKilled");
        devourerBonusSlider.value = PlayerPrefs.GetInt("DevourerKilled");

        // Tiers are white below 250, cyan for 250 to 499, magenta for 500 to 999, and yellow at
        // 1000 or more; for 620 kills only the magenta test passes, and negative counts stay
        // white.
        if (PlayerPrefs.GetInt("ToothyKilled") < 250)
        {
            toothyBonusFill.color = Color.white;
        }
        if (PlayerPrefs.GetInt("ToothyKilled") >= 250 && PlayerPrefs.GetInt("ToothyKilled") < 500)
        {
            toothyBonusFill.color = Color.cyan;
        }
        if (PlayerPrefs.GetInt("ToothyKilled") >= 500 && PlayerPrefs.GetInt("ToothyKilled") < 1000)
        {
            toothyBonusFill.color = Color.magenta;
        }
        // At 1000 or more the bar is forced full, so it reads complete even when the slider's
        // maxValue exceeds the count.
        if (PlayerPrefs.GetInt("ToothyKilled") >= 1000)
        {
            toothyBonusFill.color = Color.yellow;
            toothyBonusSlider.value = toothyBonusSlider.maxValue;
        }

        // The same tier limits and colors apply to the slime bar.
        if (PlayerPrefs.GetInt("SlimeKilled") < 250)
        {
            slimeBonusFill.color = Color.white;
        }
        if (PlayerPrefs.GetInt("SlimeKilled") >= 250 && PlayerPrefs.GetInt("SlimeKilled") < 500)
        {
            slimeBonusFill.color = Color.cyan;
        }
        if (PlayerPrefs.GetInt("SlimeKilled") >= 500 && PlayerPrefs.GetInt("SlimeKilled") < 1000)
        {
            slimeBonusFill.color = Color.magenta;
        }
        if (PlayerPrefs.GetInt("SlimeKilled") >= 1000)
        {
            slimeBonusFill.color = Color.yellow;
            slimeBonusSlider.value = slimeBonusSlider.maxValue;
        }

        // The same tier limits and colors apply to the snake head bar.
        if (PlayerPrefs.GetInt("SnakeHeadKilled") < 250)
        {
            snakeHeadBonusFill.color = Color.white;
        }
        if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 250 && PlayerPrefs.GetInt("SnakeHeadKilled") < 500)
        {
            snakeHeadBonusFill.color = Color.cyan;
        }
        if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 500 && PlayerPrefs.GetInt("SnakeHeadKilled") < 1000)
        {
            snakeHeadBonusFill.color = Color.magenta;
        }
        if (PlayerPrefs.GetInt("SnakeHeadKilled") >= 1000)
        {
            snakeHeadBonusFill.color = Color.yellow;
            snakeHeadBonusSlider.value = snakeHeadBonusSlider.maxValue;
        }

        // The same tier limits and colors apply to the diseased bar.
        if (PlayerPrefs.GetInt("DiseasedKilled") < 250)
        {
            diseasedBonusFill.color = Color.white;
        }
        if (PlayerPrefs.GetInt("DiseasedKilled") >= 250 && PlayerPrefs.GetInt("DiseasedKilled") < 500)
        {
            diseasedBonusFill.color = Color.cyan;
        }
        if (PlayerPrefs.GetInt("DiseasedKilled") >= 500 && PlayerPrefs.GetInt("DiseasedKilled") < 1000)
        {
            diseasedBonusFill.color = Color.magenta;
        }
        if (PlayerPrefs.GetInt("DiseasedKilled") >= 1000)
        {
            diseasedBonusFill.color = Color.yellow;
            diseasedBonusSlider.value = diseasedBonusSlider.maxValue;
        }

        // The same tier limits and colors apply to the devourer bar, the last of the five; each
        // key is read again in every test rather than cached.
        if (PlayerPrefs.GetInt("DevourerKilled") < 250)
        {
            devourerBonusFill.color = Color.white;
        }
        if (PlayerPrefs.GetInt("DevourerKilled") >= 250 && PlayerPrefs.GetInt("DevourerKilled") < 500)
        {
            devourerBonusFill.color = Color.cyan;
        }
        if (PlayerPrefs.GetInt("DevourerKilled") >= 500 && PlayerPrefs.GetInt("DevourerKilled") < 1000)
        {
            devourerBonusFill.color = Color.magenta;
        }
        if (PlayerPrefs.GetInt("DevourerKilled") >= 1000)
        {
            devourerBonusFill.color = Color.yellow;
            devourerBonusSlider.value = devourerBonusSlider.maxValue;
        }
    }
}
