/*
 * When the player enters the trigger, disables CF2-Rig, sets the player's levelExit, and loads the
 * BossLevel004_Arena scene once the ScoreKeeper's fade completes.
 */
using UnityEngine;
using System.Collections;

public class boss004MouthPortal : MonoBehaviour {

	public PlayerMovement player;
	public GameObject CFRig;

	void Start () {
		player = GameObject.Find ("Player").GetComponent<PlayerMovement> ();
		CFRig = GameObject.Find ("CF2-Rig");
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("Player")) {
			CFRig = GameObject.Find ("CF2-Rig");
			CFRig.SetActive (false);
			player.levelExit = true;
			StartCoroutine (LoadBoss004 ());
		}
	}

	IEnumerator LoadBoss004()
	{
		// BeginFade returns the fade length, which sets how long the load waits.
		float fadeTime = GameObject.Find ("ScoreKeeper").GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		Application.LoadLevel ("BossLevel004_Arena");
	}
}
