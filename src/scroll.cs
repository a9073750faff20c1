/*
 * Slides the material's main texture sideways by speed times elapsed game time.
 */
using UnityEngine;

public class scroll : MonoBehaviour {

	public float speed = 0.5F;
	
	void Update() {
		Vector2 offset = new Vector2 (Time.time * speed, 0);
		GetComponent<Renderer> ().material.mainTextureOffset = offset;
	}
}
