/*
 * Holds leaderboard ids for Game Center and reads the login state through Unity's Social API,
 * where IsLoggedIn is the local user's authenticated flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public static class AppleGameCenter
{
	public const string LEADER_BOARD_BEST_SCORE  = "shadowrunner.best.record";
	public const string LEADER_BOARD_HISTORY     = "shadowrunner.history";
	public const string LEADER_BOARD_KILLED      = "shadowrunner.killed";
	public const string LEADER_BOARD_SHADOW_KILLED = "shadowrunner.shadow.killed";
	/// <summary>
	/// A format pattern: level 3 gives shadowrunner.level.3.best.
	/// </summary>
	public const string LEADER_BOARD_LEVEL       = "shadowrunner.level.{0}.best";
	public static bool IsLoggedIn
	{
		get { return UnityEngine.Social.localUser.authenticated; }
	}

	private static System.Action<bool>  _loginCallback = null;

	public static void Login(System.Action<bool> callback = null)
	{
	}
	
	/// <summary>
	/// Passes the result on to the stored callback, if one is set.
	/// </summary>
	private static void onLoginResult(bool result)
	{
		if( _loginCallback != null ) _loginCallback(result);
	}
	
	public static void UpdateLeaderBoard(string leader_board, long score)
	{
	}
	
	public static void ShowLeaderBoardUI()
	{
	}
	
}
