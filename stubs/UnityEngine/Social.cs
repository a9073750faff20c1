// Stand-in for the Unity engine's Social API with its Game Center platform (a sign-in and
// leaderboard service, not rebuilt): sign-in always succeeds, reported scores are kept in memory,
// there are no achievements, and the leaderboard UI logs the kept scores.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();
		static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(new KeyValuePair<string, long>(board, score));
			callback(true);
		}
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public static void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard: " + scores.Count + " scores");
			foreach (KeyValuePair<string, long> entry in scores) Debug.Log(entry.Key + ": " + entry.Value);
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface IAchievement { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}
