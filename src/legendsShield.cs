/*
 * Orbits this object around the player about the z axis at speed degrees per second, scaled by
 * frame time.
 */
using UnityEngine;

public class legendsShield : MonoBehaviour {
    public GameObject player;
    public float speed;
	
	// Update is called once per frame
	void Update () {
        OrbitAround();
	}

    void OrbitAround() {
        transform.RotateAround(player.transform.position, Vector3.forward, speed * Time.deltaTime);
    }
}
