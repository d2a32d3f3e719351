// Stand-in for the Google Play Games sign-in and leaderboard service, which can't be had here:
// it shows no leaderboard, it prints the one that it would show.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate () {
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}
		public void ShowLeaderboardUI (string leaderboardId) { Console.WriteLine("Play Games: leaderboard " + leaderboardId); }
	}
}
