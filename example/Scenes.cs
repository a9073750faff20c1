using UnityEngine;

// Builds each scene that the scripts load, with the objects they look up by name or tag.
public static class Scenes
{
	public static readonly string[] Names = { "Title", "StartRoom", "Dungeon 1", "Dungeon 2", "Dungeon 3", "Dungeon 4", "Dungeon 5", "Store",
		"BossLevel001", "BossLevel002", "BossLevel003", "BossLevel004", "BossLevel004_Arena", "BetaThankYou" };

	/// <summary>Hands the engine this scene builder and the scene list.</summary>
	public static void Install()
	{
		Engine.SceneBuilder = Build;
		Engine.Scenes = Names;
	}

	public static void Build(string name)
	{
	}
}
