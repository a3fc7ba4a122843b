// Stand-in for the platform's sign-in and leaderboard service (GameCenter / play games): the player
// is signed in at once; scores and the leaderboard screen are logged.
using UnityEngine;

public static class GameCenter
{
	static bool authenticated;

	public static void Authentication()
	{
		authenticated = true;
		Debug.Log("GameCenter: signed in");
	}

	public static void PostScore(int score)
	{
		if (authenticated)
			Debug.Log("GameCenter: score " + score + " posted");
	}

	public static void ShowLeaderBoard()
	{
		if (authenticated)
			Debug.Log("GameCenter: leaderboard shown");
	}
}
