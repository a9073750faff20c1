/*
 * At Start, places one random prefab from itemsToSpawn at each of four marker objects. The same
 * prefab can be picked more than once. If the GameManager's BoardCreator reports a shop, each
 * spawned item is flagged as a shopItem and made kinematic.
 */
using UnityEngine;

public class storeItemGeneration : MonoBehaviour {


	public GameObject item001;
	public GameObject item002;
	public GameObject item003;
	public GameObject item004;

	
	public GameObject[] itemsToSpawn;

	public BoardCreator gameManager;

	void Start () {

		// With an int maximum, Random.Range excludes the upper bound; with 3 prefabs it returns 0,
		// 1 or 2. An empty array gives Range(0, 0), which returns 0, and indexing the array then
		// throws.
		GameObject item001Spawn = Instantiate (itemsToSpawn [Random.Range (0, itemsToSpawn.Length)], item001.transform.position , Quaternion.identity) as GameObject;
		GameObject item002Spawn = Instantiate (itemsToSpawn [Random.Range (0, itemsToSpawn.Length)], item002.transform.position , Quaternion.identity) as GameObject;
		GameObject item003Spawn = Instantiate (itemsToSpawn [Random.Range (0, itemsToSpawn.Length)], item003.transform.position , Quaternion.identity) as GameObject;
		GameObject item004Spawn = Instantiate (itemsToSpawn [Random.Range (0, itemsToSpawn.Length)], item004.transform.position , Quaternion.identity) as GameObject;

		gameManager = GameObject.Find ("GameManager").GetComponent<BoardCreator>();
		//If shop...
		if(gameManager.shop){
			item001Spawn.GetComponent<itemGenerator>().shopItem = true;
			item002Spawn.GetComponent<itemGenerator>().shopItem = true;
			item003Spawn.GetComponent<itemGenerator>().shopItem = true;
			item004Spawn.GetComponent<itemGenerator>().shopItem = true;	
			
			// Kinematic bodies are not moved by physics forces, so the items stay where they were
			// placed.
			item001Spawn.GetComponent<Rigidbody2D>().isKinematic = true;
			item002Spawn.GetComponent<Rigidbody2D>().isKinematic = true;
			item003Spawn.GetComponent<Rigidbody2D>().isKinematic = true;
			item004Spawn.GetComponent<Rigidbody2D>().isKinematic = true;	
		}

	}
}
