/*
 * Adds one per second to the saved "TimePlayed" count and splits the value Update last read into
 * static days, hours, minutes and seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayTimerScript : MonoBehaviour 
{
	public int playtime;
	public static int seconds;
	public static int minutes;
	public static int hours;
	public static int days;
	
	
	void Start()
	{
		StartCoroutine("Playtimer");

	}
	
	
	IEnumerator Playtimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			PlayerPrefs.SetInt("TimePlayed", PlayerPrefs.GetInt("TimePlayed") + 1);
			seconds = playtime % 60;
			minutes = playtime / 60 % 60;
			// 3725 gives 1 h 2 m 5 s.
			hours = playtime / 3600 % 24;
			days = playtime / 86400 % 365;			
		}
	}
	void Update(){
		playtime = PlayerPrefs.GetInt("TimePlayed");
	}
}
