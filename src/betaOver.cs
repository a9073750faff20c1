/*
 * Once each scene loads, finds the Player, PlayerStatusCanvas and ScoreKeeper objects by name and
 * destroys all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class betaOver : MonoBehaviour {
	public GameObject player;
	public GameObject playerStatus;
	public GameObject scoreKeeper;

	void OnLevelWasLoaded () {
		player = GameObject.Find ("Player");
		playerStatus = GameObject.Find ("PlayerStatusCanvas");
		scoreKeeper = GameObject.Find ("ScoreKeeper");
		Destroy (scoreKeeper);
		Destroy (playerStatus);
		Destroy (player);
	}

	void Update () {
		
	}
}
