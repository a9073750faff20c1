/*
 * Keeps the run's score, dungeon floor and kill-combo state in static fields and shows them in UI
 * Text objects found by name in the loaded scene. Awake resets those statics only for the first
 * instance, which then persists across scene loads. OnLevelWasLoaded looks up the new scene's
 * objects again, writes the floor label, enlarges the BoardCreator's room range with the floor
 * number and plays a title banner on certain floors. FixedUpdate drains the combo bar while
 * showComboPanel is set. When the bar empties, ReportCombo stores a new best and ComboAnnouncement
 * shows a caption and voice line sized to the combo.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreKeeper : MonoBehaviour {

	//testing
	public bool isBeta;
	/// <summary>
	/// Copied from the static level on every Update, so the floor shows up as an instance value.
	/// </summary>
	public int levelForDebug;


	//Score stuff
	public static int level = 1;
	public static int score;
	public bool showPanel;

	//Combo Stuff...
	public static bool showComboPanel;
	public float comboTimer;
	/// <summary>
	/// FixedUpdate zeros this on every step while showComboPanel is false, so a count only builds
	/// up while the panel is shown.
	/// </summary>
	public static int comboAmount;
	public Text levelText;
	public Text levelTextOL;

	//Combo displaying stuff...
	public GameObject comboPanel;
	public GameObject comboBar;
	/// <summary>
	/// Static and looked up again in Start and OnLevelWasLoaded; FixedUpdate forces its range to
	/// 0–100 on every step.
	/// </summary>
	public static Slider comboSlider;
	public Image comboFill;
	public Text comboCountOutline;
	public Text comboCountFill;
	public Text scoreDisplay;
	public Text scoreDisplayOL;

	//visualing stuff...
	public GameObject GM;
	public BoardCreator GMDungeon;
	public GameObject CFRig;

	/// <summary>
	/// Set by the first ScoreKeeper to wake; any later one sees it non-null, skips the reset and
	/// destroys itself.
	/// </summary>
	public static ScoreKeeper instance = null;
	public Rigidbody2D playerRB;
	public PlayerMovement playerStats;
	public float scanTimer;
	public float scanTimeLimit;



	//SCANNING SYTEM...
	public Rigidbody2D headChunk;
	public Rigidbody2D armChunk;
	public Rigidbody2D legChunk;



	//SCORE COMBO ANNOUNCEMENT
	public Animator comboAnnAnim;
	public GameObject comboAnnouncementFill;
	public GameObject comboAnnouncementOutline;
	public AudioSource playerAudio;

	public Animator dungeonTitleAnim;
	public Text dungeonTitleFill;
	public Text dungeonTitleOutline;
	// Use this for initialization
	void Awake () {

		// GameObject.Find matches active objects by name and returns null if none is found, so the
		// GetComponent calls that follow throw when an object is missing.
		GM = GameObject.Find ("GameManager");
		GMDungeon = GM.GetComponent<BoardCreator>();


		playerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();
		playerStats = GameObject.Find("Player").GetComponent<PlayerMovement>();
		playerAudio = GameObject.Find("Player").GetComponent<AudioSource>();

		

			CFRig = GameObject.Find ("CF2-Rig");
		
		scoreDisplay = GameObject.Find ("ScoreAmount").GetComponent<Text>();
		scoreDisplayOL = GameObject.Find ("ScoreAmountOL").GetComponent<Text>();
	

		// Awake resets the run, but a second ScoreKeeper created by a scene load leaves the kept
		// one's run alone before it is destroyed below.
		if (instance == null) {
			score = 0;
			level = 1;
			comboAmount = 0;
			showComboPanel = false;
		}
		levelText = GameObject.Find("DungeonFloor").GetComponent<Text>();
		levelTextOL = GameObject.Find("DungeonFloorOL").GetComponent<Text>();
	
		// respawnObject.Update deactivates this rig during a respawn, so it is switched back on
		// here.
		CFRig.SetActive(true);

		

		// Written here as a bare number; OnLevelWasLoaded adds the "Dungeon Floor " prefix, and
		// both clear it when the board is not a dungeon.
		levelText.text = level.ToString();
		levelTextOL.text = level.ToString();


	
		// Destroy waits until the end of the frame, so a duplicate still runs DontDestroyOnLoad
		// and the rest of this Awake before it goes.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);
		DontDestroyOnLoad(gameObject);

		//If not in dungeon..
		if(!GM.GetComponent<BoardCreator>().dungeon){
			levelText.text = string.Empty;
			levelTextOL.text = string.Empty;
		}

	}//Awake...

	// Use this for initialization
	void Start () {

		// Start runs only once for the kept object, so in later scenes these references come from
		// OnLevelWasLoaded instead.
		playerAudio = GameObject.Find("Player").GetComponent<AudioSource>();

		comboPanel = GameObject.Find("ComboPanel");
		comboBar = GameObject.Find("Combo_Slider");
		comboFill = GameObject.Find("ComboFill").GetComponent<Image>();
		comboSlider = comboBar.GetComponent<Slider>();
		comboCountOutline = GameObject.Find("ComboCountOutline").GetComponent<Text>();
		comboCountFill = GameObject.Find("ComboCountFill").GetComponent<Text>();
		comboAnnouncementFill = GameObject.Find("ComboAnn_Fill");
		comboAnnouncementOutline= GameObject.Find("ComboAnn_Outline");

		
		//combo stuff...
		comboAnnAnim = GameObject.Find("ComboAnnouncementPanel").GetComponent<Animator>();
	}

	//Called every time a scene is loaded...
	private void OnLevelWasLoaded(){

		// The kept object outlives every scene, so each reference into the old scene is stale and
		// has to be found again here.
		GM = GameObject.Find ("GameManager");
		playerStats = GameObject.Find("Player").GetComponent<PlayerMovement>();
		playerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();
		playerAudio = GameObject.Find("Player").GetComponent<AudioSource>();
		

		GMDungeon = GM.GetComponent<BoardCreator>();

		

		CFRig = GameObject.Find ("CF2-Rig");
		levelText = GameObject.Find("DungeonFloor").GetComponent<Text>();
		// This is overwritten by the dungeon check below, which blanks the label on boards that
		// are not dungeons.
		levelText.text = "Dungeon Floor " + level.ToString();

		levelTextOL = GameObject.Find("DungeonFloorOL").GetComponent<Text>();
		levelTextOL.text = "Dungeon Floor " + level.ToString();



	

		//If not in dungeon..
		if(!GM.GetComponent<BoardCreator>().dungeon){
			levelText.text = string.Empty;
			levelTextOL.text = string.Empty;
		}else{
			levelText.text = "Dungeon Floor " + level.ToString();
			levelTextOL.text = "Dungeon Floor " + level.ToString();
		}



		//level ending function...
		if (level > 1 && level <= 15){
			// The three floor bands do not overlap, so at most one runs, and floor 1 changes
			// nothing. For example, floor 5 adds 5 to m_Min and to m_Max and subtracts 5 from
			// enemySpawnRate. Above floor 15, only the room range grows.
			GMDungeon.numRooms.m_Min += level;
			GMDungeon.numRooms.m_Max += level;
			GMDungeon.enemySpawnRate -= level;
		}
		
		if (level > 15 && level <= 30){

			GMDungeon.numRooms.m_Min += level;
			GMDungeon.numRooms.m_Max += level;

		}
		
		if (level > 30){

			GMDungeon.numRooms.m_Min += level;
			GMDungeon.numRooms.m_Max += level;

		}

		//If not in dungeon..
		if(!GM.GetComponent<BoardCreator>().dungeon){
			levelText.text = string.Empty;
			levelTextOL.text = string.Empty;
		}




		// The combo UI in the old scene is gone, so these references are taken from the new scene.
		comboPanel = GameObject.Find("ComboPanel");
		comboBar = GameObject.Find("Combo_Slider");
		comboFill = GameObject.Find("ComboFill").GetComponent<Image>();
		comboSlider = comboBar.GetComponent<Slider>();
		comboCountOutline = GameObject.Find("ComboCountOutline").GetComponent<Text>();
		comboCountFill = GameObject.Find("ComboCountFill").GetComponent<Text>();
		comboAnnouncementFill = GameObject.Find("ComboAnn_Fill");
		comboAnnouncementOutline= GameObject.Find("ComboAnn_Outline");
		comboAnnAnim = GameObject.Find("ComboAnnouncementPanel").GetComponent<Animator>();

		scoreDisplay = GameObject.Find ("ScoreAmount").GetComponent<Text>();
		scoreDisplayOL = GameObject.Find ("ScoreAmountOL").GetComponent<Text>();

		CFRig.SetActive(true);

		comboAnnAnim = GameObject.Find("ComboAnnouncementPanel").GetComponent<Animator>();
		comboAnnouncementFill = GameObject.Find("ComboAnn_Fill");
		comboAnnouncementOutline= GameObject.Find("ComboAnn_Outline");
		dungeonTitleAnim = GameObject.Find("DungeonNamePanel").GetComponent<Animator>();
		dungeonTitleFill = GameObject.Find("DungeonName_Fill").GetComponent<Text>();
		dungeonTitleOutline = GameObject.Find("DungeonName_Outline").GetComponent<Text>();

		//Dungeonheader Text...
		if(GMDungeon.dungeon){
			
			// Banners fire only on floors 1, 10, 19, 28 and 37, which are nine apart and the same
			// floors as the portals in startingRoomItems.
			if (level == 1 ){
				dungeonTitleAnim.SetTrigger("newDungeon");
				dungeonTitleFill.text = "The Hollowed Halls";
				dungeonTitleOutline.text = "The Hollowed Halls";
			}

			if (level == 10 ){
				dungeonTitleAnim.SetTrigger("newDungeon");
				dungeonTitleFill.text = "The Wasted Crypts";
				dungeonTitleOutline.text = "The Wasted Crypts";
			}

			if (level == 19 ){
				dungeonTitleAnim.SetTrigger("newDungeon");
				dungeonTitleFill.text = "The Frozen Depths";
				dungeonTitleOutline.text = "The Frozen Depths";
			}

			if (level == 28 ){
				dungeonTitleAnim.SetTrigger("newDungeon");
				dungeonTitleFill.text = "The Scorched Tomb";
				dungeonTitleOutline.text = "The Scorched Tomb";
			}

			if (level == 37 ){
				dungeonTitleAnim.SetTrigger("newDungeon");
				dungeonTitleFill.text = "The Abstract Abyss";
				dungeonTitleOutline.text = "The Abstract Abyss";
			}
		}



	}//OnLevelWasLoaded...
	
	// Update is called once per frame
	void FixedUpdate () {


		// The range is reapplied on every step so that the 100-point refill and the drain below
		// always use a 0–100 scale.
		comboSlider.minValue = 0;
		comboSlider.maxValue = 100;
		comboCountOutline.text = comboAmount.ToString();
		comboCountFill.text = comboAmount.ToString();

		if(showComboPanel){
		// The colour follows the fill: a value of 50 gives the colour halfway between red and
		// green, and 100 gives full green.
		comboFill.color = Color.Lerp (Color.red, Color.green, comboSlider.value/100);
		comboPanel.SetActive(true);
		// Time.deltaTime in FixedUpdate is the fixed step, so a full bar of 100 drains at 30 per
		// second and empties in about 3.3 seconds if nothing refills it.
		comboSlider.value -= 30 * Time.deltaTime;

			if(comboSlider.value <= 0){
			// ReportCombo runs before the flag is cleared, while comboAmount still holds the
			// count. The block below then zeros the count and refills the bar in the same step.
			ReportCombo();
			showComboPanel = false;
			}
		}



		if(!showComboPanel){
		comboPanel.SetActive(false);
		comboAmount = 0;
		comboSlider.value = 100;
		
		}


	}//FixedUpdate...

	void Update(){

		levelForDebug = level;

		// Refreshed every frame, so anything that changes the static score shows up on screen
		// without a call here.
		scoreDisplay.text = score.ToString();
		scoreDisplayOL.text = score.ToString();
	}
	
	//Report high combo...
	void ReportCombo(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first positive combo is saved; an
		// equal count does not overwrite the best.
		if(comboAmount > PlayerPrefs.GetInt ("HighestCombo"))
		{
			PlayerPrefs.SetInt("HighestCombo",comboAmount);
		}
		ComboAnnouncement();
	}//Report high combo...
	
	void ComboAnnouncement(){
		//Garbage...
		comboAnnAnim.SetTrigger("Shake");
		// The Shake trigger always fires. The bands below are contiguous and do not overlap, so
		// exactly one caption is set: 5 or less gives a blank caption and no voice, and a combo of
		// 30 falls in the 26–35 band.
		if (comboAmount <= 5){
			comboAnnouncementFill.GetComponent<Text>().text = " ";
			comboAnnouncementOutline.GetComponent<Text>().text = " ";
		}
		//Nice...
		if (comboAmount >= 6 && comboAmount <=14){
			// Resources.Load reads from a Resources folder, and "as AudioClip" gives null if the
			// asset is missing or not a clip.
			playerAudio.clip = Resources.Load ("ScrungeonVO/NotBad") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "NOT BAD";
			comboAnnouncementOutline.GetComponent<Text>().text = "NOT BAD";
		}
		//Excellent
		if(comboAmount >= 15 && comboAmount <= 25){
			playerAudio.clip = Resources.Load ("ScrungeonVO/GoodStart") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "GOOD START";
			comboAnnouncementOutline.GetComponent<Text>().text = "GOOD START";
		}
		//Great
		if(comboAmount >=26 && comboAmount <= 35){
			playerAudio.clip = Resources.Load ("ScrungeonVO/Killer") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "KILLER";
			comboAnnouncementOutline.GetComponent<Text>().text = "KILLER";
		}
		//Wicked...
		if(comboAmount >= 36 && comboAmount <= 50){
			playerAudio.clip = Resources.Load ("ScrungeonVO/Devastating") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "DEVASTATING";
			comboAnnouncementOutline.GetComponent<Text>().text = "DEVASTATING";
		}
		//Amazing...
		if(comboAmount >= 51 && comboAmount <= 75){
			playerAudio.clip = Resources.Load ("ScrungeonVO/YouAreAMurderer") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "YOU ARE A MURDERER";
			comboAnnouncementOutline.GetComponent<Text>().text = "YOU ARE A MURDERER";
		}
		//Awesome...
		if(comboAmount >=76 && comboAmount <= 100){
			playerAudio.clip = Resources.Load ("ScrungeonVO/AbsoluteGenocide") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "ABSOLUTE GENOCIDE";
			comboAnnouncementOutline.GetComponent<Text>().text = "ABSOLUTE GENOCIDE";
		}
		//Totally Rad...
		if(comboAmount >=101 && comboAmount <= 150){
			playerAudio.clip = Resources.Load ("ScrungeonVO/WhatsLeftToKill") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "WHAT'S LEFT TO KILL!?";
			comboAnnouncementOutline.GetComponent<Text>().text = "WHAT'S LEFT TO KILL!?";
		}
		//Sick
		if(comboAmount >= 151 && comboAmount <=200){
			playerAudio.clip = Resources.Load ("ScrungeonVO/YoureInsane") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "YOU'RE INSANE";
			comboAnnouncementOutline.GetComponent<Text>().text = "YOU'RE INSANE";
		}
		//Radical
		if(comboAmount >= 201){
			playerAudio.clip = Resources.Load ("ScrungeonVO/IveGotNothing") as AudioClip;
			playerAudio.Play();
			comboAnnouncementFill.GetComponent<Text>().text = "I'VE GOT NOTHING...";
			comboAnnouncementOutline.GetComponent<Text>().text = "I'VE GOT NOTHING...";
		}
	}//Max combo...
	

	void RescanPath(){
		AstarPath.active.Scan();
	}//rescan path...
	
}//Class...
