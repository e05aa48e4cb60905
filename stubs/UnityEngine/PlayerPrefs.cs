// Stand-in for UnityEngine.PlayerPrefs (a file under Application.persistentDataPath, written at every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Keeps values in a tab-separated text file that is loaded on the first Get and rewritten by
	/// every Set, whereas Unity writes changes on Save or quit.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static bool loaded;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		/// <summary>Reads the file of the current persistentDataPath (one "key\tvalue" a line).</summary>
		internal static void Load()
		{
			values.Clear();
			loaded = true;
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
				{
					values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach (var pair in values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		static string Get(string key)
		{
			if (!loaded)
			{
				Load();
			}
			return values.TryGetValue(key, out string value) ? value : null;
		}

		static void Set(string key, string value)
		{
			Get(key);
			values[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
