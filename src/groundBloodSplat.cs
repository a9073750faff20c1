using UnityEngine;

public class groundBloodSplat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag("Player")){
			other.GetComponent<PlayerMovement>().steppedInBlood = true;
		}
	}
	/// <summary>
	/// The flag is set on entry and again on every physics step the player stays inside.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if (other.CompareTag("Player")){
			other.GetComponent<PlayerMovement>().steppedInBlood = true;
		}
	}
}
