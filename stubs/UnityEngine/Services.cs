// Stand-in for the Unity engine (not Unity itself): Resources, PlayerPrefs, and Social, which stands
// in for the sign-in and leaderboard service.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, Object>> table = new List<KeyValuePair<string, Object>>();

		/// <summary>Files an asset under path, as the Resources folder holds it; a prefab leaves the scene.</summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go)
				Unlist(go);
			table.Add(new KeyValuePair<string, Object>(path, asset));
		}

		static void Unlist(GameObject go)
		{
			Engine.objects.Remove(go);
			foreach (var child in go.transform.children)
				Unlist(child.gameObject);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			var found = table.Find(entry => entry.Key == path && systemTypeInstance.IsInstanceOfType(entry.Value));
			return found.Value;
		}

		/// <summary>Every asset in the folder, in the order they were added; a prefab gives its T component.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var all = new List<T>();
			foreach (var entry in table)
				if (entry.Key.StartsWith(path + "/"))
					all.Add(entry.Value as T ?? (T)(Object)((GameObject)entry.Value).GetComponent(typeof(T)));
			return all.ToArray();
		}
	}

	/// <summary>Keeps its values in PlayerPrefs.txt in the working folder; Save writes them there.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file))
							values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
		}
	}

	/// <summary>A sign-in stand-in: Authenticate always signs the player in.</summary>
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	/// <summary>A leaderboard stand-in: each board's reported scores are kept in memory.</summary>
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		internal static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board))
				scores[board] = new List<long>();
			scores[board].Add(score);
			callback(true);
		}
	}
}
