/*
 * Boots the game, then feeds it lines from a script file or standard input. It stops when input
 * ends, a command returns false or the engine quits.
 */
using System;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	// The start: plays the Unity player's part for the game's scripts.
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataDir = "save";
			bool cheats = false;
			string script = null;
			for (int i = 0; i < args.Length; i++)
			{
				// A trailing "--data" with no value becomes the script name. Of several plain
				// arguments, the last one wins.
				if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
				else if (args[i] == "--cheats") cheats = true;
				else script = args[i];
			}

			Game.Boot(dataDir, cheats, Console.Out);
			using (TextReader reader = script == null ? Console.In : new StreamReader(script))
			{
				string line;
				while (!Engine.IsQuit && (line = reader.ReadLine()) != null)
				{
					if (!Game.Execute(line)) break;
				}
			}
			return 0;
		}
	}
}
