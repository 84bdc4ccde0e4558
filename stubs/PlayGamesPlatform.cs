// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform), the sign-in and
// leaderboard service. Sign-in answers signed in as this machine's local player; each leaderboard keeps the
// best score reported to it for as long as the platform is active; showing a board prints it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		Dictionary<string, long> bestScores = new Dictionary<string, long>();
		ILocalUser user = new BasicApi.LocalUser();

		public ILocalUser localUser { get { return user; } }

		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
			return (PlayGamesPlatform)Social.Active;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			long best;
			Console.WriteLine("Play Games leaderboard " + board + ": " + (bestScores.TryGetValue(board, out best) ? "best score " + best : "no scores"));
		}
	}
}

// The namespace that the scripts import; it holds the local user here.
namespace GooglePlayGames.BasicApi
{
	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("Play Games sign-in: signed in as " + Environment.UserName);
			callback(true);
		}
	}
}
