/*
 * Destroys this object once timeLimit seconds have passed after beginTimer is set.
 */
using UnityEngine;

public class howToCanvasScript : MonoBehaviour {

	public bool beginTimer;
	public float timer;
	public float timeLimit;

	void FixedUpdate () {
		
		if (beginTimer){
			timer = timer + 1 * Time.deltaTime;

			if (timer >= timeLimit){
				Destroy(gameObject);
			}
		}
	}
}
