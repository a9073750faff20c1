using UnityEngine;

public class eventsForUI : MonoBehaviour {

	public AudioClip select;
	public AudioClip click;
	public AudioSource sound;
	public PlayerMovement player;

	// Use this for initialization
	void Start () {

		sound = GetComponent<AudioSource> ();
		player = GameObject.Find ("Player").GetComponent<PlayerMovement> ();
		select = Resources.Load ("MenuCursor") as AudioClip;
		click = Resources.Load ("ButtonPress") as AudioClip;

	}
	
	//play cursor select sound when change menu selection
	public void CursorSelect () 
	{
		sound.clip = select;
		sound.Play ();

	}

	public void ButtonClick () 
	{
		sound.clip = click;
		sound.Play ();

	}

	public void Restart () //restart the game and reload title screen
	{
		// The furthest level is saved only when this run beat it.
		if (ScoreKeeper.level > PlayerPrefs.GetInt("FurthestDungeonLevel")) {
			
			PlayerPrefs.SetInt ("FurthestDungeonLevel", ScoreKeeper.level); //set the new furthest dungeon level
		}


		// The score has to be reported before it is reset to 0 below.
		ReportScore (ScoreKeeper.score, "ScrungeonScores");

		ScoreKeeper.level = 1; //put the level back to level 1

		ScoreKeeper.score = 0;

		Destroy (GameObject.Find ("PlayerStatusCanvas").gameObject);
		BoardCreator.dark = false;
		Time.timeScale = 1f; //the pause menu stopped time
		// Application.LoadLevel finishes loading only after this frame, so the coin banking and
		// player teardown below still run before the new scene appears.
		Application.LoadLevel (1);

		// Banks this run's coins into the saved TotalCoins before the player object holding them
		// is destroyed.
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + player.totalCoins);
		player.currentCoins = 0;
		player.totalCoins = 0;
		Destroy (player.gameObject);
	}



	public void EveryPlayScreen () {

		Everyplay.ShowSharingModal();
	}



	void ReportScore(int score, string leaderboardID) {

		//send highest score to leaderboard
		score = ScoreKeeper.score;
		// Submission is asynchronous. SuccessCheck receives the outcome later.
		Social.ReportScore(score, leaderboardID, SuccessCheck);
	}

	//tell if score submitted
	void SuccessCheck(bool result) {
		if (result) {
			print ("score submission successful!! :D");
		} else {
			print ("score submission failed :(");
		}
	}






}
