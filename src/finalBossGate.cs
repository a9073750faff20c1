/*
 * Gate that starts its "open" animation 3.5 seconds after the player enters its trigger, with
 * public shake methods that send messages to the camera found in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class finalBossGate : MonoBehaviour {

	public Animator anim;
	public GameObject camShake;


	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		camShake = GameObject.Find("Main Camera");
	}
	
	void OnTriggerEnter2D (Collider2D other){
		if (other.CompareTag("Player")){
			// Each player entry starts another coroutine, so entering again sets the open trigger
			// again.
			StartCoroutine(OpenMouth());
		}
	}

	IEnumerator OpenMouth() {
		yield return new WaitForSeconds(3.5f);
		anim.SetTrigger("open");
	}

	public void MouthOpeningShake(){
			camShake.SendMessage("EnvShake", SendMessageOptions.DontRequireReceiver);
	}
	public void MouthOpenedShake(){
			camShake.SendMessage("DeathShake", SendMessageOptions.DontRequireReceiver);
	}
}
