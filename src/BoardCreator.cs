using UnityEngine;

// The GameManager of every scene: its flags tell what the scene is. A dungeon floor lays its rooms
// side by side along x and puts the nests in them; other scenes build nothing.
public class BoardCreator : MonoBehaviour {

	public bool dungeon;
	public bool debugRoom;
	public bool shop;
	public bool bossRoom;
	public bool finalEntrance;
	public static bool dark;

	public IntRange numRooms = new IntRange(3, 5);
	public int enemySpawnRate = 20;		// floor tiles for each nest

	public GameObject room;				// a room, its origin on its bottom left tile
	public int roomWidth = 8;			// in tiles of 1 unit
	public int roomHeight = 8;
	public GameObject[] nests;

	// Start, not Awake: ScoreKeeper's OnLevelWasLoaded has raised the counts for this floor by now.
	void Start () {

		if (!dungeon)
			return;

		int rooms = numRooms.Random;
		for (int i = 0; i < rooms; i++){
			Vector3 corner = transform.position + new Vector3(i * roomWidth, 0, 0);
			Instantiate(room, corner, Quaternion.identity);

			// One nest for every enemySpawnRate floor tiles, on random tiles of this room.
			int nestCount = (roomWidth * roomHeight) / enemySpawnRate;
			for (int n = 0; n < nestCount; n++){
				Vector3 tile = corner + new Vector3(Random.Range(0, roomWidth), Random.Range(0, roomHeight), 0);
				Instantiate(nests[Random.Range(0, nests.Length)], tile, Quaternion.identity);
			}
		}

		GameObject.Find("ScoreKeeper").SendMessage("RescanPath");
	}
}
