using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
	// The game's texts, read from StreamingAssets/Localization/en.tsv (key, tab, text; "\n" is a line break).
	public static class LocalizationManager
	{
		const string stringsPath = "Localization/en.tsv";

		static Dictionary<string, string> strings;

		// The text of the key, or the key itself when it has none.
		public static string GetLocalizedString(string key)
		{
			if (strings == null)
			{
				strings = Load();
			}
			string text;
			return strings.TryGetValue(key, out text) ? text : key;
		}

		static Dictionary<string, string> Load()
		{
			var result = new Dictionary<string, string>();
			var filepath = Path.Combine(Application.streamingAssetsPath, stringsPath);
			foreach (var line in File.ReadAllLines(filepath))
			{
				if (line.StartsWith("#") || !line.Contains('\t'))
				{
					continue;
				}
				int tab = line.IndexOf('\t');
				result[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
			}
			return result;
		}
	}
}
