// Stand-in for the Google Play Games plug-in, a sign-in service (not Google's code): signing in succeeds at
// once, the screens are only logged, and reports log what they were given and answer whether signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>Only here because GPGSHelper names this namespace.</summary>
	public interface ISavedGameClient
	{
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		bool authenticated;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

		/// <summary>Makes the platform Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public bool IsAuthenticated() { return authenticated; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public void SignOut() { authenticated = false; }

		public void ShowAchievementsUI() { Debug.Log("Play Games: achievements screen"); }

		public void ShowLeaderboardUI() { Debug.Log("Play Games: leaderboards screen"); }

		public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("Play Games: leaderboard screen " + leaderboardId); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Play Games: progress " + achievementID + " " + progress);
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Play Games: score " + board + " " + score);
			callback(authenticated);
		}
	}
}
