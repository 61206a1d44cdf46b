/*
 * Keeps game-wide settings, score counters and leaderboard names in static fields, so all code
 * shares one copy without creating an instance.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
	public static bool isShowLogo = true;
	public static int musicSwitch = 1;
	public static GUILayer gLayer ;
	public static int levelIndex = 8;
	/// <summary>
	/// Holds ten integers: 0, then 4 through 20 in steps of two; elements come back as object and
	/// need a cast.
	/// </summary>
	public static UnityScript.Lang.Array levelObstacle = new UnityScript.Lang.Array(new object[]{0,4,6,8,10,12,14,16,18,20});

	public static int initScore;
	public static int currentScore ;
	public static int highScore ;
	public static int scoreUnit = 50;
	public static int basicScore = 100;
	public static int money = 1000;
	public static bool infinityMode ;
	public static bool isMusic ;
	public static int isPlayed;
	
	public static string iOSLeaderboard = "LeaderBoard";
	public static string androidLeaderboard = "YOUR_ANDROID_LEADERBOARD_ID";

}
