/*
 * Destroys its game object once timer, advanced by each fixed step, reaches timeLimit seconds.
 */
using UnityEngine;

public class destroyParticles : MonoBehaviour {

    public float timer;
    public float timeLimit;

    void FixedUpdate () {

        timer += 1 * Time.deltaTime;

        if (timer >= timeLimit)
        {
            Destroy(gameObject);
        }
		
	}
	
}
