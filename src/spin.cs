using UnityEngine;

/// <summary>
/// Rotates around the z axis by speed degrees per second.
/// </summary>
public class spin : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (Vector3.forward * speed * Time.deltaTime);
	}
}
