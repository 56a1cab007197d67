// Plain stand-in for Unity's Social API and Game Center (a sign-in service, not rebuilt): the
// local user signs in at once; reported scores and progress are kept in memory and answered with
// success; LoadScores and LoadAchievements hand back what was reported; the views print it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
		string userID { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	internal class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string id { get { return "local-player"; } }
		public string userName { get { return "Local Player"; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Engine.Print("Social: signed in as " + userName);
			callback(true);
		}
	}

	internal class HeldScore : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public string userID { get; set; }
	}

	internal class HeldAchievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			Engine.Print("GameCenter: achievement banners " + (value ? "on" : "off"));
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static ILocalUser _localUser = new LocalUser();
		private static readonly List<HeldScore> _scores = new List<HeldScore>();
		private static readonly List<HeldAchievement> _achievements = new List<HeldAchievement>();

		public static ILocalUser localUser
		{
			get { return _localUser; }
		}

		/// <summary>
		/// Signs out and forgets every score and achievement, as at a new start of the program.
		/// </summary>
		public static void Reset()
		{
			_localUser = new LocalUser();
			_scores.Clear();
			_achievements.Clear();
		}

		/// <summary>
		/// Keeps the local user's score on the board, replacing the one it held there.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			_scores.RemoveAll(s => s.leaderboardID == board && s.userID == _localUser.id);
			HeldScore kept = new HeldScore();
			kept.leaderboardID = board;
			kept.value = score;
			kept.userID = _localUser.id;
			_scores.Add(kept);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			_achievements.RemoveAll(a => a.id == achievementID);
			HeldAchievement kept = new HeldAchievement();
			kept.id = achievementID;
			kept.percentCompleted = progress;
			_achievements.Add(kept);
			callback(true);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			IScore[] scores = _scores.FindAll(s => s.leaderboardID == leaderboardID).ToArray();
			Engine.Print("Social: " + scores.Length + " scores of " + leaderboardID + " loaded");
			callback(scores);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Engine.Print("Social: " + _achievements.Count + " achievements loaded");
			callback(_achievements.ToArray());
		}

		public static void ShowLeaderboardUI()
		{
			Engine.Print("Social: leaderboards");
			foreach (HeldScore score in _scores)
			{
				Engine.Print("  " + score.leaderboardID + ": " + score.value + " (" + score.userID + ")");
			}
		}

		public static void ShowAchievementsUI()
		{
			Engine.Print("Social: achievements");
			foreach (HeldAchievement achievement in _achievements)
			{
				Engine.Print("  " + achievement.id + ": " + achievement.percentCompleted + "%");
			}
		}
	}
}
