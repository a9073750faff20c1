using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
public class startButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}


	public void BeginGame() {
		// Loads the scene at build index 1.
		Application.LoadLevel (1);
	}

	public void LeaderBoard(){
		// Shows the platform leaderboard UI through Unity's Social API.
		Social.ShowLeaderboardUI();
	}

}
