/*
 * Checks the menu scene after Launch: the saved high score, the first-run help, the music switch
 * and its saved value, the help panel's swipes, the leaderboard sign-in and the camera size.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LaunchShowsTheSavedHighScoreAndTheHelpOnlyOnTheFirstRun()
	{
		// DeleteAll also clears the IsPlayed value that Play's constructor set, so this launch
		// counts as the first run.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HighScore", 4321);
		Launch();
		Assert.Equal("high score 4321", Line("high score"));
		// The help page is not up 5.6 s after launch (Launch waits 0.1 s first) but is up by 7.1
		// s, and IsPlayed then reads 1.
		Do("wait 5.5");
		Assert.Null(Line("help page"));
		Do("wait 1.5");
		Assert.Equal("help page 1", Line("help page"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsPlayed"));

		// With IsPlayed now 1, no help shows.
		Launch();
		Do("wait 7");
		Assert.Null(Line("help page"));
	}

	[Fact]
	public void MusicSwitchMutesSwapsTheSpriteAndIsSaved()
	{
		Launch();
		Do("OnMusicSwitch");
		Assert.Equal("sound off", Line("sound"));
		Assert.EndsWith("muted", Line("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_SWITCH"));
		Do("OnMusicSwitch");
		Assert.Equal("sound on", Line("sound"));
		Assert.DoesNotContain("muted", Line("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC_SWITCH"));

		// The saved 0 is read at launch, so sound starts off and the music starts muted.
		PlayerPrefs.SetInt("MUSIC_SWITCH", 0);
		Launch();
		Assert.Equal("sound off", Line("sound"));
		Assert.EndsWith("muted", Line("music"));
	}

	[Fact]
	public void HelpPanelTurnsPagesOnLongSwipesOnlyAndLocksTheMenu()
	{
		Launch();
		Do("OnHelp", "wait 1.2");
		Assert.Equal("help page 1", Line("help page"));
		Assert.False(GameObject.Find("OnClassicMode").GetComponent<Collider2D>().enabled);

		// A 200 px drag leaves page 1 in place; the 300 px drag below turns to page 2 and moves
		// page1 to x −10.4.
		Do("OnPanelDown 500 500", "OnDragPanel 300 500", "OnPanelUp", "wait 0.5");
		Assert.Equal("help page 1", Line("help page"));
		Assert.Equal(0, GameObject.Find("page1").transform.position.x, 3);

		Do("OnPanelDown 500 500", "OnDragPanel 200 500", "OnPanelUp", "wait 0.5");
		Assert.Equal("help page 2", Line("help page"));
		Assert.Equal(-10.4, GameObject.Find("page1").transform.position.x, 3);

		Do("ClosePanel", "wait 1");
		Assert.Null(Line("help page"));
		Assert.True(GameObject.Find("OnClassicMode").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void LeaderboardSignsInAndGetsTheHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 777);
		Launch();
		Do("OnGameCenter");
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Leaderboard " + GameData.androidLeaderboard + ": 777", output.ToString());
	}

	[Fact]
	public void CameraFitsTheBackgroundHeight()
	{
		Launch();
		// An orthographic size is half the view's height, so the view is 11.36 units tall.
		Assert.Equal(5.68f, Camera.main.orthographicSize, 4);
	}
}
