using System;
using System.IO;
using UnityEngine;

// Starts each test from an empty world with the example's scenes, as the start does.
public static class World
{
	/// <summary>An empty world and a fresh run: the engine reset, the game's statics back to their start.</summary>
	public static void Reset()
	{
		Engine.Reset();
		Scenes.Install();
		ScoreKeeper.level = 1;
		ScoreKeeper.score = 0;
		ScoreKeeper.comboAmount = 0;
		ScoreKeeper.showComboPanel = false;
		BoardCreator.dark = false;
	}

	/// <summary>Loads a scene as the scripts do and runs the frame that builds it.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>A fresh run in the start room, through the title as the start does; answers the player.</summary>
	public static PlayerMovement StartRoom()
	{
		Reset();
		Load("Title");
		Load("StartRoom");
		Engine.Frame();
		return GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	/// <summary>Puts the player at a place and runs a few physics steps so triggers there answer.</summary>
	public static void Walk(float x, float y)
	{
		GameObject.Find("Player").transform.position = new Vector3(x, y, 0);
		Engine.Run(0.1f);
	}

	/// <summary>A step of input toward a side, so the player faces it, then a swing, then time.</summary>
	public static void Attack(float x, float y, float seconds)
	{
		Engine.SetAxis("Horizontal", x); Engine.SetAxis("Vertical", y);
		Engine.Frame();
		Engine.SetAxis("Horizontal", 0); Engine.SetAxis("Vertical", 0);
		Engine.Press("Attack");
		Engine.Run(seconds);
	}

	/// <summary>What the scripts write to the console while the action runs.</summary>
	public static string Log(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
