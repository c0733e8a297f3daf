// Stand-in for the Google Play Games plug-in (a sign-in service, not rebuilt): activation, and
// one leaderboard's view, printed from the Social stand-in's scores.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static void Activate() { Debug.Log("Play Games: activated"); }

		public void ShowLeaderboardUI(string leaderboardId) { Social.ShowBoard(leaderboardId); }
	}
}
