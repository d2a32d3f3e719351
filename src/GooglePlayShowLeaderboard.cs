/*
 * Activates the Google Play Games platform, picks the leaderboard matching the saved map, and
 * opens that leaderboard's UI when the pointer enters this object's collider.
 */
using UnityEngine;
using GooglePlayGames;

public class GooglePlayShowLeaderboard : MonoBehaviour
{
	private int currMapNum;
	private string leaderboardID;

	void Start ()
	{
		PlayGamesPlatform.Activate ();

		// The saved map index is zero-based, so a stored 0 becomes map 1; indexes outside 0–3
		// leave leaderboardID unset.
		currMapNum = PlayerPrefs.GetInt ("currentMap") + 1;

		if (currMapNum == 1)
		{
			leaderboardID = "LEADERBOARD_ID_MAP_1";
		}
		else if (currMapNum == 2)
		{
			leaderboardID = "LEADERBOARD_ID_MAP_2";
		}
		else if (currMapNum == 3)
		{
			leaderboardID = "LEADERBOARD_ID_MAP_3";
		}
		else if (currMapNum == 4)
		{
			leaderboardID = "LEADERBOARD_ID_MAP_4";
		}
	}

	void OnMouseEnter()
	{
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboardID);
	}
}
