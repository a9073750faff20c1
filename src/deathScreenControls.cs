/*
 * Runs the death screen. Once the player reports isDead, it enables and focuses the restart
 * button. Its handlers either start a fresh run or share and submit the score. RestartGame saves
 * the furthest dungeon level and the run's coins to PlayerPrefs, resets static ScoreKeeper and
 * BoardCreator state, and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class deathScreenControls : MonoBehaviour {

    public PlayerMovement player;
    public GameObject CFRig;

    public Button defaultButton;

	// Use this for initialization
	void Start () {

        // An object named Player with PlayerMovement must exist when this starts, because Update
        // reads it every frame.
        player = GameObject.Find("Player").GetComponent<PlayerMovement>();

    }
	
	// Update is called once per frame
	void Update () {

        if (player.isDead == true)
        {
            // The button is found and selected again every frame while the player is dead, which
            // keeps focus on restart.
            defaultButton = GameObject.Find("DeadRestartButton").GetComponent<Button>();

            defaultButton.interactable = true;
            defaultButton.Select();

        }

    }

    public void RestartGame()
    {

        if (ScoreKeeper.level > PlayerPrefs.GetInt("FurthestDungeonLevel"))
        {
            PlayerPrefs.SetInt("FurthestDungeonLevel",ScoreKeeper.level);
        }

        ScoreKeeper.level = 1;
        ScoreKeeper.score = 0;

        Destroy(GameObject.Find("PlayerStatusCanvas").gameObject);

        BoardCreator.dark = false;

        Application.LoadLevel(1);

        // totalCoins is read before the Destroy call below, and Destroy only takes effect at the
        // end of the frame.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + player.totalCoins);

        player.currentCoins = 0;
        player.totalCoins = 0;

        Destroy(player.gameObject);

        PlayerPrefs.SetInt("PlayerDeath", PlayerPrefs.GetInt("PlayerDeath") + 1);


    }

    public void EveryPlayScreen()
    {
        Everyplay.ShowSharingModal();
        ReportScore(ScoreKeeper.score, "ScrungeonScores");
    }





    /// <summary>
    /// Submits ScoreKeeper.score whatever value is passed in, and SuccessCheck receives the
    /// platform's true or false result.
    /// </summary>
    void ReportScore(int score, string leaderboardID)
    {
        score = ScoreKeeper.score;
        Social.ReportScore(score, leaderboardID, SuccessCheck);
    }

    void SuccessCheck(bool result)
    {
        if (result)
        {
            print("score submission successful!! :D");
        }
        else
        {
            print("score submission failed :(");
        }

    }



}
