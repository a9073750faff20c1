using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class gameCenterLoadView : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Screen.SetResolution(1920, 1080, true);
		// This object survives scene loads.
		DontDestroyOnLoad(gameObject);
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	void ProcessAuthentication (bool success)
	{
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			
			
			
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements (ProcessLoadedAchievements);
			
		} else
			Debug.Log ("Failed to authenticate");
	}
	void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		// An empty list is only logged. Nothing here acts on the loaded achievements.
		if (achievements.Length == 0)
			Debug.Log ("Error: no achievements found");
		else
			Debug.Log ("Got " + achievements.Length + " achievements");
		

	}
}
