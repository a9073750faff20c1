using UnityEngine;

// The dungeon floors and the store.
public static partial class Scenes
{
	static void Dungeon(int area)
	{
	}

	static void Store()
	{
	}
}
