using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes as the start builds them, with the start's own lines. Each test begins from
/// clean PlayerPrefs (the intro's help already seen) and GameData's first values.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("IsPlayed", 1);
	}

	/// <summary>Starts the program afresh, keeping only PlayerPrefs, and loads the menu.</summary>
	protected static void Launch()
	{
		Engine.Reset();
		GameData.isShowLogo = true;
		GameData.musicSwitch = 1;
		GameData.levelIndex = 8;
		GameData.initScore = GameData.currentScore = GameData.highScore = GameData.isPlayed = 0;
		GameData.money = 1000;
		GameData.infinityMode = GameData.isMusic = false;
		SoundManager.instance = null;
		Scenes.Setup();
		Engine.LoadLevel("000");
		Do("wait 0.1");
	}

	/// <summary>Each line as the start carries it out, with its frame after it.</summary>
	protected static void Do(params string[] lines)
	{
		foreach (var line in lines)
		{
			Player.Do(line);
			Engine.Frame();
		}
	}

	protected static void Game(string mode = "OnClassicMode")
	{
		Launch();
		Do(mode, "wait 1.5");
	}

	/// <summary>Drags the piece so its left half lands on column, row: flat, or upright with it on top.</summary>
	protected static void Drop(int column, int row, bool upright = false)
	{
		var drag = upright ? $"OnDrag {70 + 100 * column} {838 - 100 * row}" : $"OnDrag {120 + 100 * column} {888 - 100 * row}";
		Do("OnPointDown 160 300", drag, "OnPointUp", "wait 0.6");
	}

	protected static void Skip(int times)
	{
		for (var i = 0; i < times; i++)
			Do("DeleteCube", "wait 0.55");
	}

	/// <summary>Gives the piece in the drag slot these colours, as CubeManager does when it deals one.</summary>
	protected static void Piece(int left, int right)
	{
		var piece = Player.Pieces()[0];
		piece.LCubeColor = left;
		piece.RCubeColor = right;
		var emptyCube = GameObject.Find("EmptyCube").GetComponent<EmptyCube>();
		emptyCube.LCubeColor = left;
		emptyCube.RCubeColor = right;
	}

	protected static void Cell(int index, int color)
	{
		var cell = GameObject.Find("Cube" + index);
		cell.GetComponent<MatrixCube>().CubeColor = color;
		cell.GetComponent<SpriteRenderer>().enabled = color >= 0;
	}

	/// <summary>The line of the screen that starts with key, or null.</summary>
	protected static string Line(string key)
	{
		return Player.Show().Split('\n').Select(line => line.TrimEnd()).FirstOrDefault(line => line.StartsWith(key));
	}

	protected static string Board()
	{
		var lines = Player.Show().Split('\n');
		var at = Array.IndexOf(lines, "board");
		return string.Join("/", lines.Skip(at + 1).Take(6));
	}
}
