/*
 * Holds the session settings and turns text commands into engine input. Boot must run first: it
 * sets Output, which Execute and the engine log write to, then resets the engine. It seeds Random
 * with a fixed value, registers a builder for each scene and starts at Loader. Execute splits a
 * line into verb and argument and acts through Finder, Input or Screen. For click, hover, unhover,
 * type and key it then advances one frame, while Wait steps many. The return value tells the
 * caller whether to keep reading.
 */
using System;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	// Boots the engine stand-in with the game's scenes and carries out the player's commands.
	public static class Game
	{
		public static bool Cheats { get; private set; }
		public static TextWriter Output { get; private set; }

		public static void Boot(string dataDir, bool cheats, TextWriter output)
		{
			Cheats = cheats;
			Output = output;
			Directory.CreateDirectory(dataDir);
			Application.persistentDataPath = Path.GetFullPath(dataDir);
			Engine.Reset();
			Engine.LogSink = line => Output.WriteLine(line);
			UnityEngine.Random.InitState(1);
			foreach (var scene in Scenes.All)
			{
				var builder = scene.Value;
				// The builder runs only when the engine loads that scene, not at registration.
				Engine.RegisterScene(scene.Key, () => Kit.Build(builder));
			}
			Engine.Start("Loader");
		}

		// Runs one command line; false when the game should stop.
		public static bool Execute(string line)
		{
			string text = line.Trim();
			// Blank lines and '#' comment lines step no frame.
			if (text.Length == 0 || (text[0] == '#')) return true;
			int space = text.IndexOf(' ');
			string verb = space < 0 ? text : text.Substring(0, space);
			// Only the first space splits, so "type hello world" gives verb "type" and argument
			// "hello world".
			string arg = space < 0 ? "" : text.Substring(space + 1).Trim();
			switch (verb)
			{
				case "click":
				case "hover":
				case "unhover":
					var item = Finder.Clickable(arg);
					if (item == null)
					{
						Output.WriteLine("nothing to " + verb + ": " + arg);
						// This break still reaches the Engine.Step below, so a target that is not
						// found also costs a frame.
						break;
					}
					if (verb == "click") item.Click();
					else if (item.item == null) Output.WriteLine("nothing to " + verb + ": " + arg);
					else if (verb == "hover") item.item.SimulateHoverOver();
					else item.item.SimulateHoverOut();
					break;
				case "type":
					var input = Finder.TextInput();
					if (input == null) Output.WriteLine("no text input");
					else input.Text = arg;
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(arg, true, out key)) Input.PressKey(key);
					else Output.WriteLine("unknown key: " + arg);
					break;
				case "wait":
					float seconds;
					if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
					else Output.WriteLine("not a number of seconds: " + arg);
					// wait, show and quit return here and skip the single step below. wait has
					// already stepped its own frames.
					return !Engine.IsQuit;
				case "show":
					Screen.Show(Output);
					return true;
				case "quit":
					return false;
				default:
					Output.WriteLine("unknown command: " + verb);
					return true;
			}
			Engine.Step();
			return !Engine.IsQuit;
		}

		public static void Wait(float seconds)
		{
			// Rounds to whole frames and takes at least one. If FrameTime were 0.02, then 0.05 s
			// gives 2.5, which Math.Round turns into 2 frames, and 0 s gives 1 frame.
			int frames = Mathf.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
			// Stops early once a step makes the engine quit.
			for (int i = 0; i < frames && !Engine.IsQuit; i++)
			{
				Engine.Step();
			}
		}
	}
}
