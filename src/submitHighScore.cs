/*
 * SubmitScore reads the saved Highscore from PlayerPrefs, which is 0 if it was never set, and
 * reports it through Unity's Social API. SuccessCheck only logs whether the report succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
public class submitHighScore : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SubmitScore() { 
		ReportScore(PlayerPrefs.GetInt("Highscore"),"ScrungeonScores");
	}
	//Report Score...
	void ReportScore(int score, string leaderboardID) {
		Social.ReportScore(score, leaderboardID, SuccessCheck);
	}//Report Score...

	//Check For Success..
	void SuccessCheck(bool result) {
		if (result)
			print("score submission successful!! :D");
		else
			print("score submission failed :(");
	}//Check for success...
}
