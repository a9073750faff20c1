// Stand-in for the Unity engine's services: Time, Application and SceneManager (loads through the
// host's scene builder, see Engine), Input (set by the host), PlayerPrefs (in memory), Resources
// (from the Resources folder beside the game) and Debug (standard output).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> next = new HashSet<string>(), down = new HashSet<string>();
		internal static void Clear() { axes.Clear(); next.Clear(); down.Clear(); }
		internal static void NextFrame() { down = next; next = new HashSet<string>(); }
		/// <summary>
		/// Unknown button and axis names give false and 0 here, while Unity throws an
		/// ArgumentException for a name not set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			if (File.Exists(file + ".wav")) return new AudioClip { name = name };
			if (File.Exists(file + ".prefab")) return Engine.Prefab(name);
			return null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Engine.Errors++; Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception)
		{
			Engine.Errors++;
			string[] lines = exception.ToString().Split('\n');
			Console.WriteLine("Exception: " + lines[0].Trim() + (lines.Length > 1 ? " " + lines[1].Trim() : ""));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int index)
		{
			if (index < 0 || index >= Engine.Scenes.Length) Debug.LogError("Scene " + index + " is not in the scene list");
			else Engine.RequestLoad(Engine.Scenes[index]);
		}
		public static void LoadScene(string name) { Engine.RequestLoad(name); }
	}
}
