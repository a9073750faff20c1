/*
 * Spawns an ice spike prefab at a random point with x from -5 to 5 and y from -4 to 0.2.
 */
using UnityEngine;

public class IceSpikeSpawner : MonoBehaviour {
	
	public Vector3 iceSpikeZone;
	public GameObject boss002iceSpike;
	void Start () {
		
	}

	void IceSpikeSummon(){
		iceSpikeZone = new Vector3 (Random.Range(-5f, 5f), Random.Range(-4f, 0.2f), 0);

		GameObject thisIceSpike = Instantiate(boss002iceSpike, iceSpikeZone, Quaternion.identity) as GameObject; 
	}
}
