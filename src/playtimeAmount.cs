/*
 * Writes PlayTimerScript's static play time to this object's Text each frame as days : hours :
 * minutes : seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class playtimeAmount : MonoBehaviour {

	public Text timePlayed;

	void Start () {
		timePlayed = gameObject.GetComponent<Text > ();
	}
	
	// Update is called once per frame
	void Update () {
		timePlayed.text = PlayTimerScript.days + " : " + PlayTimerScript.hours +" : "+ PlayTimerScript.minutes +" : "+ PlayTimerScript.seconds ;
	}
}
