using UnityEngine;

public class BoardCreator : MonoBehaviour {

	public bool dungeon;
	public bool debugRoom;
	public bool shop;
	public bool bossRoom;
	public bool finalEntrance;
	public static bool dark;

	public IntRange numRooms = new IntRange(3, 5);
	public int enemySpawnRate = 20;
}
