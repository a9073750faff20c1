/*
 * Tests BoardCreator by setting Build as Engine.SceneBuilder, so Build makes each loaded scene.
 * Build takes the scene name, marks the GameManager's BoardCreator as a dungeon or a store, gives
 * it room and nest prefabs, and adds the AstarPath, player and named UI objects. Load loads the
 * scene, steps two frames and returns the log. Deeper floors come from setting the static
 * ScoreKeeper.level between loads, and a separate class checks a turret's shot on the example
 * floor.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardCreatorTests
{
	// A scene with the objects that ScoreKeeper looks up; the ScoreKeeper itself is made once and kept.
	static void Build(string name)
	{
		GameObject room = Engine.Prefab("Room");
		room.tag = "Room";
		GameObject nestA = Engine.Prefab("NestA"), nestB = Engine.Prefab("NestB");
		nestA.tag = nestB.tag = "EnemyNest";
		BoardCreator board = new GameObject("GameManager").AddComponent<BoardCreator>();
		board.dungeon = name == "Dungeon";
		board.shop = name == "Store";
		board.room = room;
		board.nests = new[] { nestA, nestB };
		// With 8 by 8 rooms this rate gives 64 / 16 = 4 nests a room, the figure the first load
		// checks.
		board.enemySpawnRate = 16;
		new GameObject("AstarPath").AddComponent<AstarPath>();
		GameObject player = new GameObject("Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		foreach (string text in new[] { "ScoreAmount", "ScoreAmountOL", "DungeonFloor", "DungeonFloorOL", "ComboCountOutline",
			"ComboCountFill", "DungeonName_Fill", "DungeonName_Outline", "ComboAnn_Fill", "ComboAnn_Outline" })
			new GameObject(text).AddComponent<Text>();
		new GameObject("ComboPanel");
		new GameObject("CF2-Rig");
		new GameObject("Combo_Slider").AddComponent<Slider>();
		new GameObject("ComboFill").AddComponent<Image>();
		new GameObject("ComboAnnouncementPanel").AddComponent<Animator>();
		new GameObject("DungeonNamePanel").AddComponent<Animator>();
		if (GameObject.Find("ScoreKeeper") == null)
			new GameObject("ScoreKeeper").AddComponent<ScoreKeeper>();
	}

	static string Load(string scene)
	{
		return World.Log(() => {
			Application.LoadLevel(scene);
			Engine.Frame();
			Engine.Frame();
		});
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void DungeonFloorLaysRoomsAndNestsFromTheCountsThatScoreKeeperRaisesPerLevelThenRescans()
	{
		Engine.Reset();
		Engine.SceneBuilder = Build;

		string log = Load("Dungeon");
		int rooms = Count("Room");
		Assert.InRange(rooms, 3, 5);
		Assert.Equal(rooms * (8 * 8 / 16), Count("EnemyNest"));
		foreach (GameObject nest in GameObject.FindGameObjectsWithTag("EnemyNest"))
		{
			// Rooms sit side by side along x, 8 cells each, so with 4 rooms every nest lies within
			// x 0 to 31 and y 0 to 7.
			Assert.InRange(nest.transform.position.x, 0, rooms * 8 - 1);
			Assert.InRange(nest.transform.position.y, 0, 7);
		}
		Assert.Contains("AstarPath: graph scanned", log);

		// Floor 4: four more rooms, and a spawn rate of 12 gives 5 nests to a room instead of 4.
		ScoreKeeper.level = 4;
		// Build sets the rate back to 16 on this load, so the 12 checked below comes from the
		// level change.
		log = Load("Dungeon");
		rooms = Count("Room");
		Assert.InRange(rooms, 7, 9);
		Assert.Equal(rooms * (8 * 8 / 12), Count("EnemyNest"));
		Assert.Contains("AstarPath: graph scanned", log);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void OtherScenesBuildNothing()
	{
		Engine.Reset();
		Engine.SceneBuilder = Build;

		// A store scene sets shop and not dungeon, so no board is laid and no graph scan is
		// logged.
		string log = Load("Store");
		Assert.Equal(0, Count("Room"));
		Assert.Equal(0, Count("EnemyNest"));
		Assert.DoesNotContain("graph scanned", log);
	}
}

public class ProjectileShooterTests
{
	[Fact]
	public void ProjectileShooterShotsMoveTowardThePlayer()
	{
		// The floor's turret at (40, -6), firing every 5 s from its first second.
		PlayerMovement player = World.StartRoom();
		World.Load("Dungeon 1");
		// Twelve units left of the turret, on its row.
		World.Walk(28, -6);
		int guard = player.health + player.currentDefense;
		Engine.Run(1.1f);
		GameObject shot = GameObject.Find("ShooterShot(Clone)");
		Assert.InRange(shot.transform.position.x, 38, 39.9f);
		Assert.Contains("player hit!", World.Log(() => Engine.Run(2.5f)));
		// One shot takes 5 from health and defence together.
		Assert.Equal(guard - 5, player.health + player.currentDefense);
	}
}
