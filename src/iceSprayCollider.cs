using UnityEngine;

public class iceSprayCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player"){
			print("Player frozen!");
			// A receiver without PlayerFrozen is ignored rather than raising an error.
			other.SendMessage("PlayerFrozen", SendMessageOptions.DontRequireReceiver);
		}
	}
}
