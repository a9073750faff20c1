/*
 * CloseBestiary disables the BestiaryCanvas canvas, leaving its GameObject active.
 */
using UnityEngine;
using UnityEngine.UI;

public class bestiaryClose : MonoBehaviour {
    
	void Start () {
		
	}
	void Update () {
		
	}

	public void CloseBestiary () {
		GameObject.Find ("BestiaryCanvas").GetComponent<Canvas> ().enabled = false;
	}
}
