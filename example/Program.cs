using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part. It loads the title scene (or the scene named on the command line),
// then reads typed commands, one a line:
//   axis NAME VALUE   hold an input axis (Horizontal, Vertical) at VALUE
//   press NAME        press a button (Attack, Action, Pause, ShowMap), down for the next frame
//   send OBJECT METHOD   what a UI click or an animation event does: a message to a named object
//   wait SECONDS      run frames
//   screen            print every active, enabled Text as name: text
//   quit              stop (the end of input stops too)
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Install();
		// A scene named on the command line loads first, as playing an open scene in the editor does.
		if (args.Length > 0) Application.LoadLevel(args[0]);
		else Application.LoadLevel(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}

	/// <summary>Runs one typed command; false when the run should stop.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "axis" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
				Engine.SetAxis(words[1], value);
				return true;
			case "press" when words.Length == 2:
				Engine.Press(words[1]);
				return true;
			case "send" when words.Length >= 3:
				// The object's name may hold spaces (Main Camera): every word between the command and the method.
				string name = string.Join(" ", words, 1, words.Length - 2);
				GameObject target = GameObject.Find(name);
				if (target == null) Console.WriteLine("No active object named " + name);
				else target.SendMessage(words[words.Length - 1]);
				return true;
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Engine.Run(seconds);
				return true;
			case "screen":
				foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
					if (text.enabled && text.text.Trim().Length > 0 && Shown(text.transform)) Console.WriteLine(text.name + ": " + text.text);
				return true;
			case "quit":
				return false;
		}
		Console.WriteLine("Unknown command: " + line.Trim());
		return true;
	}

	/// <summary>False under a switched-off Canvas, as a hidden menu is.</summary>
	static bool Shown(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled) return false;
		}
		return true;
	}
}
