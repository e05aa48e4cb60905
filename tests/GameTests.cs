using System.IO;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class GameTests
	{
		[Fact]
		public void Scratch()
		{
			using var run = new GameRun();
			string o = run.Play("wait 4", "type Ann", "click ButtonOk", "wait 1");
			Player.I.CurrentLevel = 1;
			Application.LoadLevel("Game_temp");
			o += run.Play("wait 2", "show", "click ButtonOk", "wait 1.5", "show", "click ButtonOk", "wait 0.5", "show",
				"click #2", "wait 1", "show", "wait 3", "show", "wait 3", "show");
			File.WriteAllText("/tmp/scratch/out.txt", o);
		}
	}
}
