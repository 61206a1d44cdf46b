// The start: builds the scenes, loads the menu, then runs one frame after each typed line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Setup();
		Engine.LoadLevel("000");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			Player.Do(line);
			Engine.Frame();
		}
	}
}
