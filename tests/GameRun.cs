using System;
using System.IO;
using TimeManagerEngine.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeManagerEngine.Tests
{
	// Runs the game from the start, as the example does, on a data folder of its own.
	public class GameRun : IDisposable
	{
		/// <summary>
		/// Each run gets a fresh folder under the temp path, so no test reads another test's
		/// profiles or settings.
		/// </summary>
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "tme-" + Guid.NewGuid().ToString("N"));
		readonly StringWriter output = new StringWriter();

		public GameRun(bool cheats = false)
		{
			Game.Boot(DataDir, cheats, output);
		}

		// Plays the command lines; returns what they printed.
		public string Play(params string[] lines)
		{
			// Cleared first, so the returned text holds only what these lines printed.
			output.GetStringBuilder().Clear();
			foreach (var line in lines)
			{
				// Once Execute returns false, the remaining lines are not played.
				if (!Game.Execute(line)) break;
			}
			return output.ToString();
		}

		// Plays frame by frame until the condition holds, at most the given game seconds.
		public void Until(Func<bool> condition, float seconds)
		{
			// Counts 30 frames per game second, so 2 seconds allow at most 60 frames; the
			// condition is checked before every frame.
			for (int frame = 0; frame < seconds * 30f && !condition(); frame++)
			{
				Game.Wait(0);
			}
			// Checked once more so that running out of frames fails the test.
			Assert.True(condition());
		}

		// Starts the program anew on the same data folder.
		public void Restart(bool cheats = false)
		{
			// The same folder, so the new start reads what the last one saved.
			Game.Boot(DataDir, cheats, output);
		}

		public void Dispose()
		{
			// A folder that cannot be removed does not fail the test.
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
