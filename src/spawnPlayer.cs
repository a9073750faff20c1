using UnityEngine;

public class spawnPlayer : MonoBehaviour {

	public GameObject player;
	public Vector3 spawnPoint;

	void Awake(){

		player = GameObject.Find("Player");

	}
	/// <summary>
	/// Moves the persistent Player to this scene's spawnPoint on every load.
	/// </summary>
	void OnLevelWasLoaded(){

		player = GameObject.Find("Player");
		player.transform.position = spawnPoint;
	}//When loading into new scene...

	// Use this for initialization
	void Start () {

		player = GameObject.Find("Player");

	}//Start...
	
	// Update is called once per frame
	void Update () {
	
	}//Update...
}//Class...
