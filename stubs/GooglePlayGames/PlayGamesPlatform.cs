// Stand-in for the Play Games sign-in and leaderboard service: its leaderboard screen prints the
// scores that the Social stand-in kept for that board.
using System;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool activated;
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			activated = true;
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			var scores = Social.scores.ContainsKey(leaderboardId) ? Social.scores[leaderboardId] : new System.Collections.Generic.List<long>();
			Console.WriteLine("Leaderboard " + leaderboardId + ": " + string.Join(", ", scores));
		}
	}
}
