// The engine's part that the touch screen does: turns typed lines into the taps and drags a player
// makes, and reads back what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	/// <summary>Carries out one typed line; the start runs a frame after it.</summary>
	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(Show());
				break;
			case "pause":
				Engine.SendToAll("OnApplicationPause", true);
				break;
			case "OnPointDown":
			case "OnDrag":
			case "OnPanelDown":
			case "OnDragPanel":
				Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
				MainObject().SendMessage(words[0]);
				break;
			case "OnPointUp":
			case "OnPanelUp":
				MainObject().SendMessage(words[0]);
				break;
			default:
				Tap(words[0]);
				break;
		}
	}

	/// <summary>The scene's main object, which the buttons and drags send to.</summary>
	static GameObject MainObject()
	{
		return GameObject.Find("Menu") ?? GameObject.Find("CubeManager");
	}

	/// <summary>A tap reaches the button only while it is active, drawn, touchable and on screen.</summary>
	static void Tap(string name)
	{
		var button = GameObject.Find(name);
		if (Shown(button) && button.GetComponent<Collider2D>().enabled && OnScreen(button))
			MainObject().SendMessage(name);
		else
			Console.WriteLine("tap on " + name + " hit nothing");
	}

	static bool Shown(GameObject go)
	{
		return go != null && go.activeInHierarchy && go.GetComponent<SpriteRenderer>().enabled;
	}

	static bool OnScreen(GameObject go)
	{
		var position = go.transform.position;
		return Math.Abs(position.x) <= 3.2f && Math.Abs(position.y) <= 5.68f;
	}

	/// <summary>The pieces on screen, the one in the drag slot first, then the queue from the left.</summary>
	public static List<ParkingCube> Pieces()
	{
		var pieces = new List<ParkingCube>();
		for (var i = 0; i < 3; i++)
		{
			var piece = GameObject.Find("ParkingCube" + i);
			if (piece != null && OnScreen(piece))
				pieces.Add(piece.GetComponent<ParkingCube>());
		}
		pieces.Sort((a, b) => a.transform.position.y != b.transform.position.y ? b.transform.position.y.CompareTo(a.transform.position.y) : a.transform.position.x.CompareTo(b.transform.position.x));
		return pieces;
	}

	/// <summary>What the screen shows, a line each.</summary>
	public static string Show()
	{
		var screen = new StringBuilder();
		screen.AppendLine("scene " + Application.loadedLevelName);
		if (GameObject.Find("Menu") != null)
		{
			screen.AppendLine("high score " + Digits("Score", 17));
			screen.AppendLine(GameObject.Find("OnMusicSwitch").GetComponent<SpriteRenderer>().sprite.name == "soundBtn/0" ? "sound off" : "sound on");
			if (GameObject.Find("HelpPanel").transform.position.y < 6)
				screen.AppendLine("help page " + (Index(GameObject.Find("pagePoint").GetComponent<SpriteRenderer>()) + 1));
		}
		else
		{
			screen.AppendLine("score " + Digits("Score", 17));
			screen.AppendLine("coins " + Digits("Money", 17));
			screen.AppendLine("moves " + Digits("Left", 3));
			if (Shown(GameObject.Find("LevelType0")))
				screen.AppendLine("level " + Digits("LevelType", 2, true));
			screen.AppendLine("board");
			for (var row = 0; row < 6; row++)
			{
				for (var column = 0; column < 6; column++)
				{
					var cell = GameObject.Find("Cube" + (row * 6 + column));
					var color = cell.GetComponent<MatrixCube>().CubeColor;
					screen.Append(!cell.GetComponent<SpriteRenderer>().enabled ? '.' : color < 0 ? '*' : (char)('0' + color));
				}
				screen.AppendLine();
			}
			screen.Append("pieces");
			foreach (var piece in Pieces())
				screen.Append(" " + piece.LCubeColor + piece.RCubeColor);
			screen.AppendLine();
			if (GameObject.Find("ScorePanel").transform.position.y < 6)
			{
				screen.Append("panel");
				foreach (var name in new[] { "OnCloseScorePanel", "NextLevel", "Retry", "GoToBegin", "OpenTwitterURL", "OpenFacebookURL" })
					if (Shown(GameObject.Find(name)))
						screen.Append(" " + name);
				screen.AppendLine(Shown(GameObject.Find("newRecords")) ? " new record" : "");
			}
		}
		var music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		screen.AppendLine((music.isPlaying ? "music playing" : "music stopped") + (music.mute ? ", muted" : ""));
		return screen.ToString();
	}

	/// <summary>The digits that the shown renderers of prefix0, prefix1, ... read; a sign reads *.</summary>
	static string Digits(string prefix, int count, bool leftFirst = false)
	{
		var digits = new StringBuilder();
		for (var i = 0; i < count; i++)
		{
			var go = GameObject.Find(prefix + i);
			if (Shown(go))
			{
				var index = Index(go.GetComponent<SpriteRenderer>());
				digits.Insert(leftFirst ? 0 : digits.Length, index < 10 ? index.ToString() : "*");
			}
		}
		return digits.ToString();
	}

	static int Index(SpriteRenderer renderer)
	{
		return int.Parse(renderer.sprite.name.Substring(renderer.sprite.name.IndexOf('/') + 1));
	}
}
