/*
 * Spawn sets the animator's spawn trigger; ZwarmSpawn creates the spray effect and a zwarmbee at
 * this point's position and rotation.
 */
using UnityEngine;

public class boss004SpawnPoint : MonoBehaviour {
	public GameObject zwarmbee;
	public GameObject spawnSpray;
	public Animator anim;

	void Start () {
		
	}

	void Update () {
		
	}

	void Spawn () {
		anim.SetTrigger ("spawn");
	}

	public void ZwarmSpawn () {
		Instantiate (spawnSpray, transform.position, transform.rotation);
		Instantiate (zwarmbee, transform.position, transform.rotation);
	}
}
