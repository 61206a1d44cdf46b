/*
 * Plays whole games through Play's helpers and checks screen lines, board rows, GameData and
 * PlayerPrefs. Rows run top to bottom, with '.' for an empty cell and a digit for a colour; Cell's
 * index counts along the rows, so 13 is row 2, column 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	const string Empty = "....../....../....../....../....../......";

	/// <summary>
	/// Counts the coloured cells, which right after a level loads are its obstacles.
	/// </summary>
	static int Filled()
	{
		return Board().Count(c => c != '.' && c != '/');
	}

	[Fact]
	public void ClassicModeStartsAtTheFirstLevelAndLaterLevelsGetTheirObstacles()
	{
		Game();
		Assert.Equal("scene 001", Line("scene"));
		Assert.Equal(0, GameData.levelIndex);
		Assert.Equal("moves 100", Line("moves"));
		Assert.Equal("level 1", Line("level"));
		Assert.Equal(Empty, Board());

		Launch();
		Do("OnClassicMode");
		// Set before the delayed scene load, this index is what the game scene builds from: 6
		// shows as level 7 with levelObstacle[6] obstacles.
		GameData.levelIndex = 6;
		Do("wait 1.5");
		Assert.Equal("level 7", Line("level"));
		Assert.Equal(GameData.levelObstacle[6], Filled());
	}

	[Fact]
	public void EndlessModeHasNoObstaclesNorMovesAndBringsInColoursThreeThenFour()
	{
		Game("OnInfinityMode");
		Assert.Equal("moves ***", Line("moves"));
		Assert.Equal(Empty, Board());
		GameData.money = 100000;
		var most = new int[100];
		// most[used] is the highest colour among the shown pieces after used paid skips.
		for (var used = 1; used < 100; used++)
		{
			Skip(1);
			most[used] = Player.Pieces().Max(piece => System.Math.Max(piece.LCubeColor, piece.RCubeColor));
		}
		// Up to 17 skips no colour above 2 is shown, from 18 to 57 the highest is 3, and from 58
		// on a 4 turns up.
		Assert.True(most.Take(18).Max() <= 2);
		Assert.Equal(3, most.Skip(18).Take(40).Max());
		Assert.Equal(4, most.Skip(58).Max());
	}

	[Fact]
	public void DropTakesTwoEmptyCellsScoresMatchingNeighboursAndIsRefusedOnAFilledCellOrBesideAnotherColour()
	{
		Game();
		Cell(0, 0);
		Cell(13, 2);
		Piece(0, 1);
		// Lands 0 under the colour-0 cell and 1 beside it; 200 is twice what a lone drop earns in
		// the tests below.
		Drop(0, 1);
		Assert.Equal("0...../01..../.2..../....../....../......", Board());
		Assert.Equal("score 200", Line("score"));
		Assert.Equal("moves 99", Line("moves"));

		Cell(17, 3);
		var before = Board();
		Piece(0, 1);
		// All four drops are refused: (0,0) is filled, at (0,2) the right half meets the colour-2
		// cell, and at (2,1) and (4,1) the all-0 piece would touch only colour 1 or colour 3.
		Drop(0, 0);
		Drop(0, 2);
		Piece(0, 0);
		Drop(2, 1);
		Drop(4, 1);
		Assert.Equal(before, Board());
		Assert.Equal("score 200", Line("score"));
		Assert.Equal("moves 99", Line("moves"));
		Assert.Equal(-3.04f, Player.Pieces()[0].transform.position.y, 3);

		Piece(0, 0);
		// This lands flat at column 3, row 4 (420 = 120 + 100×3, 488 = 888 − 100×4); the Drop
		// after it starts one frame after the release and places nothing.
		Do("OnPointDown 160 300", "OnDrag 420 488", "OnPointUp");
		Drop(0, 4);
		Assert.Equal("...00.", Board().Split('/')[4]);
		Assert.Equal("moves 98", Line("moves"));
	}

	[Fact]
	public void ASquareOfOneColourClearsForScoreAndCoinsAndAWildcardCornerOnlyWithOneOtherColour()
	{
		Game();
		Cell(0, 3);
		Cell(1, 3);
		Piece(3, 3);
		Drop(0, 1);
		Assert.Equal(Empty, Board());
		// The one-colour square clears, and the coins go from 1000 to 1015, then to 1030 after the
		// next clear.
		Assert.Equal("score " + (4 * 4 * 25 + 100 + 100), Line("score"));
		Assert.Equal("coins 1015", Line("coins"));

		Cell(3, 2);
		Cell(4, 1);
		Piece(0, 1);
		Drop(3, 1);
		Cell(0, 2);
		Piece(1, 1);
		Drop(0, 1);
		Assert.Equal("2..21./11.01./....../....../....../......", Board());

		// Colour 2 acts as the wildcard: this drop completes 2,1/1,1 in columns 0–1, which clears,
		// while 2,1/0,1 in columns 3–4 has two other colours and stays.
		Piece(1, 0);
		Drop(1, 0);
		Assert.Equal("..021./...01./....../....../....../......", Board());
		Assert.Equal("coins 1030", Line("coins"));
	}

	[Fact]
	public void RotatedPieceDropsUprightLeftHalfOnTopAndFourTurnsMakeItFlat()
	{
		Game();
		// Upright, the left colour goes in the named row and the right one goes below it.
		Do("RotateCube", "wait 0.3");
		Piece(1, 0);
		Drop(0, 0, true);
		Assert.Equal("1...../0...../....../....../....../......", Board());

		for (var i = 0; i < 4; i++)
			Do("RotateCube", "wait 0.3");
		Piece(1, 0);
		Drop(2, 0);
		Assert.Equal("1.10../0...../....../....../....../......", Board());

		// With no 0.3 s wait after the turn, the upright drop that follows places nothing.
		Do("RotateCube");
		Drop(4, 3, true);
		Assert.Equal("1.10../0...../....../....../....../......", Board());
	}

	[Fact]
	public void SkipCostsFiftyCoinsAndNeedsThem()
	{
		Game();
		var next = Player.Pieces()[1];
		Skip(1);
		Assert.Equal("coins 950", Line("coins"));
		Assert.Equal("moves 99", Line("moves"));
		Assert.Same(next, Player.Pieces()[0]);

		// One coin short of 50: the skip is refused and nothing changes.
		GameData.money = 49;
		Skip(1);
		Assert.Equal(49, GameData.money);
		Assert.Equal("moves 99", Line("moves"));
		Assert.Same(next, Player.Pieces()[0]);
	}

	[Fact]
	public void TheHundredthPieceEndsTheLevelWithTheRowBonusAnAdAndTheWinPanel()
	{
		Game();
		GameData.money = 100000;
		Skip(100);
		Assert.Equal("pieces", Line("pieces"));
		Do("wait 6");
		// After the 6 s the score stands at 1800, though no cube was placed.
		Assert.Equal("score 1800", Line("score"));
		Assert.Contains("Ad asked for", output.ToString());
		Assert.Equal("panel NextLevel GoToBegin OpenTwitterURL OpenFacebookURL new record", Line("panel"));

		Launch();
		Do("OnClassicMode");
		GameData.levelIndex = 9;
		Do("wait 1.5");
		GameData.money = 100000;
		Skip(100);
		Do("wait 6");
		// Level 10 ends at 800, with only Retry and GoToBegin offered and no record badge.
		Assert.Equal("score " + (1800 - 50 * 20), Line("score"));
		Assert.Equal("panel Retry GoToBegin", Line("panel"));
	}

	[Fact]
	public void NextLevelCarriesTheScoreAndRetryRestartsWithTheScoreItBeganWith()
	{
		Game();
		GameData.money = 100000;
		Skip(100);
		Do("wait 6", "NextLevel", "wait 1.5");
		Assert.Equal(1, GameData.levelIndex);
		Assert.Equal("level 2", Line("level"));
		Assert.Equal("score 1800", Line("score"));
		Assert.Equal(GameData.levelObstacle[1], Filled());

		// Colour -1 empties all 36 cells and hides their sprites.
		for (var i = 0; i < 36; i++)
			Cell(i, -1);
		Piece(0, 0);
		Drop(0, 0);
		Assert.Equal("score 1900", Line("score"));
		// Retry reloads level index 1 with 100 moves and the 1800 it began with, dropping the 100
		// just earned.
		Do("ReadyFinish", "wait 1.5", "Retry", "wait 1.5");
		Assert.Equal(1, GameData.levelIndex);
		Assert.Equal("moves 100", Line("moves"));
		Assert.Equal("score 1800", Line("score"));
	}

	[Fact]
	public void ReadyFinishShowsThePanelWithTheRecordBadgeAndClosingGivesTheButtonsBack()
	{
		Game();
		Piece(0, 0);
		Drop(0, 0);
		Do("ReadyFinish", "wait 1.5");
		Assert.Equal("panel OnCloseScorePanel Retry GoToBegin OpenTwitterURL OpenFacebookURL new record", Line("panel"));
		Assert.False(GameObject.Find("RotateCube").GetComponent<Collider2D>().enabled);

		Do("OnCloseScorePanel", "wait 1");
		Assert.Null(Line("panel"));
		Assert.True(GameObject.Find("RotateCube").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void GoToBeginKeepsABeatenClassicHighScoreAndTheCoinsAndStopsTheMusic()
	{
		Launch();
		Do("OnGameCenter", "OnClassicMode", "wait 1.5");
		Assert.StartsWith("music playing", Line("music"));
		Piece(0, 0);
		Drop(0, 0);
		Skip(1);
		Do("ReadyFinish", "wait 1.5", "GoToBegin", "wait 1.5");
		Assert.Equal("scene 000", Line("scene"));
		Assert.Equal("high score 100", Line("high score"));
		Assert.StartsWith("music stopped", Line("music"));
		Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(950, PlayerPrefs.GetInt("Money"));
		Assert.Contains("Reporting score 100 on leaderboard " + GameData.androidLeaderboard, output.ToString());

		// The endless game's drops leave the saved classic high score at 100.
		Do("OnInfinityMode", "wait 1.5");
		Piece(0, 0);
		Drop(0, 0);
		Piece(0, 0);
		Drop(2, 0);
		Do("ReadyFinish", "wait 1.5", "GoToBegin", "wait 1.5");
		Assert.Equal("high score 100", Line("high score"));
		Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void PauseSavesTheHighScoreAndCoins()
	{
		Game();
		Piece(0, 0);
		Drop(0, 0);
		Do("pause");
		var saved = File.ReadAllText("PlayerPrefs.txt");
		Assert.Contains("HighScore=100", saved);
		Assert.Contains("Money=1000", saved);
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Game();
		Do("ReadyFinish", "wait 1.5", "OpenTwitterURL", "OpenFacebookURL");
		Assert.Contains("OpenURL https://twitter.com/elvevan/", output.ToString());
		Assert.Contains("OpenURL https://www.facebook.com/elvevan", output.ToString());
	}
}
