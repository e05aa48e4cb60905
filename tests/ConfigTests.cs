/*
 * Starts the engine with a scene that holds nothing but an ObjectsDataManager. Checks that the
 * building costs and rewards it serves equal the numbers read straight from config.tsv by Cell. An
 * object with no cost row gives an amount that has neither resources nor workers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class ConfigTests
	{
		// The numbers of one row of config.tsv, by column name.
		static int Cell(string action, string column)
		{
			// Lines starting with '#' are dropped, so the first line left is the header. First
			// throws when no row's first column equals the action, and int.Parse throws on a cell
			// that is not an integer, so the test fails loudly rather than comparing a wrong
			// value.
			var lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Config/config.tsv")).Where(l => !l.StartsWith("#")).ToList();
			var header = lines[0].Split('\t');
			var row = lines.First(l => l.Split('\t')[0] == action).Split('\t');
			return int.Parse(row[Array.IndexOf(header, column)]);
		}

		[Fact]
		public void ObjectsDataManagerReadsCostsAndRewardsFromConfig()
		{
			Engine.Reset();
			Engine.RegisterScene("Data", () => new GameObject("ObjectsDataManager").AddComponent<ObjectsDataManager>());
			Engine.Start("Data");
			Engine.Step();
			Engine.Step();

			var data = ObjectsDataManager.I;
			var houseCost = data.GetBuildingCost(ObjectType.Obj_House01);
			Assert.Equal(Cell("act_build_worker_house01", "wood"), houseCost.wood);
			Assert.Equal(Cell("act_build_worker_house01", "worker"), houseCost.worker);
			var woodReward = data.GetReward(ObjectType.Obst_Wood01, ActionType.Act_Obst_Remove);
			Assert.Equal(Cell("act_remove_wood01", "give_wood"), woodReward.wood);
			Assert.True(woodReward.wood > 0);

			var none = data.GetBuildingCost(ObjectType.Obj_Hall);
			Assert.False(none.haveResources);
			Assert.False(none.haveWorkers);
		}
	}
}
