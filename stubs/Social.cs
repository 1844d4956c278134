// Stand-in for Unity's Social API and its Game Center platform (UnityEngine.SocialPlatforms,
// .GameCenter, .Impl): a sign-in stand-in. Authenticate signs in a local player, scores are kept
// per leaderboard id for this run, there are no achievements, and the UI calls print what they
// would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		static LocalUser user = new LocalUser();
		internal static readonly Dictionary<string, List<IScore>> boards = new Dictionary<string, List<IScore>>();

		public static ILocalUser localUser { get { return user; } }

		internal static void SignOut() { user = new LocalUser(); boards.Clear(); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				if (!boards.ContainsKey(board)) boards[board] = new List<IScore>();
				boards[board].Add(new Score { leaderboardID = board, userID = user.id, value = score, date = DateTime.Now });
			}
			callback(user.authenticated);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			List<IScore> scores;
			// The callback runs before LoadScores returns, so ShowLeaderboardUI can read list on
			// the next line; on Game Center scores come back later.
			callback(boards.TryGetValue(board, out scores) ? scores.OrderByDescending(s => s.value).ToArray() : new IScore[0]);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(new IAchievementDescription[0]); }
		public static void ShowAchievementsUI() { Console.WriteLine("Game Center achievements: none"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }

	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; }
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		string unachievedDescription { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Player" : ""; } }
		public string id { get { return authenticated ? "local" : "0"; } }
		public bool underage { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public string userID { get; set; }
		public long value { get; set; }
		public string formattedValue { get { return value.ToString(); } }
		public DateTime date { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>
		/// Has no effect here, and no achievement can complete, since LoadAchievements always gives
		/// an empty array.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }

		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
		{
			string list = "";
			Social.LoadScores(leaderboardID, scores => list = string.Join(", ", scores.Select(s => s.userID + " " + s.formattedValue)));
			Console.WriteLine("Game Center leaderboard " + leaderboardID + ": " + (list == "" ? "no scores" : list));
		}
	}
}
