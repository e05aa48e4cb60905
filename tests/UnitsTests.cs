/*
 * Plays the levels that hold firemen, wizards and humorists and follows their work: the dump's
 * "object #id type sprite state" lines, task counters, animator states and the prefab parts that
 * Example.Kit.Get reads by field name. Unit casts a house's worker list entry to the expected unit
 * type, At rounds a position to a comparable string, and Part reads a named field. Timings are
 * fixed waits after clicks, so the assertions depend on the levels' animation and work durations.
 */
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Firemen, wizards and humorists at work on the levels that hold what they work on (levels 21 to 29, 46 to 49).
	public class UnitsTests
	{
		// The index-th unit of the house with that id.
		static T Unit<T>(int houseId, int index = 0) where T : Unit
		{
			// The cast throws if the house's worker at that index is not a T.
			return (T)((House)GameTests.Level(houseId)).workers[index];
		}

		// Where an object stands, rounded: "x,y".
		static string At(Component c)
		{
			// Rounds each coordinate to the nearest whole number: (-149.6, -100.2) gives
			// "-150,-100".
			return Mathf.RoundToInt(c.transform.position.x) + "," + Mathf.RoundToInt(c.transform.position.y);
		}

		// A private serialized part of an object, as its prefab set it.
		static T Part<T>(BaseObject obj, string field)
		{
			// The cast fails if the named field holds another type.
			return (T)Example.Kit.Get(obj, field);
		}

		[Fact]
		public void AFiremanFetchesWaterAtTheRestoredWellAndTheSproutGrowsIntoATree()
		{
			// Level 21: worker's house #1, fireman's house #2, broken well #3, seedbeds #4 and #5.
			using var run = GameTests.PlayLevel(21);
			string screen = run.Play("click #4", "wait 4", "show");
			// The first click on seedbed #4 plants a sprout.
			Assert.Contains("object #4 Obj_GardenTree sprite garden_sprout state Act_None", screen);

			// No working well: the sprout shows the no-well panel and nobody goes.
			screen = run.Play("click #4", "show");
			// A second click with the well still broken only opens the panel; the sprout's state
			// stays Act_None.
			Assert.Contains("text GUI/ActionPanels/NoWellPanel/Label: No well", screen);
			Assert.Contains("object #4 Obj_GardenTree sprite garden_sprout state Act_None", screen);

			var well = (WaterColumn)GameTests.Level(3);
			screen = run.Play("click #3", "wait 6", "show");
			Assert.Contains("object #3 Obj_WaterColumn sprite water_column_1 state Act_None", screen);
			Assert.Equal("repaired", Part<Animator>(well, "_animator").CurrentState);
			// Repairing the well counts toward the restore_well task.
			Assert.Contains("task restore_well 1/", screen);

			// The fireman queues at the well, rings while the bucket fills, then carries the water to the sprout.
			var fireman = Unit<Fireman>(2);
			run.Play("click #4", "wait 1.1");
			// At 1.1 s the fireman is the only one in the well's queue; he rings while the well's
			// bucket shows.
			Assert.Equal(new[] { fireman }, well.queue);
			Assert.Equal("honk", fireman.animator.CurrentState);
			Assert.True(well.bucket.activeSelf);
			run.Play("wait 0.6");
			Assert.Empty(well.queue);
			Assert.False(well.bucket.activeSelf);
			// 0.6 s later he has the water and carries the bucket on his run.
			Assert.True(fireman.haveWater);
			Assert.Equal("Run", fireman.animator.CurrentState);
			Assert.True(fireman.bucket.activeSelf);

			run.Play("wait 1.2");
			Assert.Equal("throw", fireman.animator.CurrentState);
			screen = run.Play("wait 1", "show");
			// The grown tree's sprite may be any of the numbered garden_tress sprites 2 to 5, so a
			// pattern is used.
			Assert.Matches("object #4 Obj_GardenTree sprite garden_tress_[2-5] state Act_None", screen);
			Assert.Contains("task plant_tree 1/2", screen);
			Assert.False(fireman.haveWater);
			Assert.False(fireman.bucket.activeSelf);
		}

		[Fact]
		public void TheSecondFiremanWaitsInTheWellsQueueUntilTheFirstHasFetchedHisWater()
		{
			// Level 49: two firemen (#2), working well #3, seedbeds #4 and #5, broken well #9.
			using var run = GameTests.PlayLevel(49);
			// The first clicks plant sprouts at both seedbeds.
			run.Play("click #4", "click #5", "wait 8");
			var well = (WaterColumn)GameTests.Level(3);
			var first = Unit<Fireman>(2, 0);
			var second = Unit<Fireman>(2, 1);

			run.Play("click #4", "click #5", "wait 1.1");
			Assert.Equal(new[] { first, second }, well.queue);
			// The second fireman waits at workPoints[2], standing there to one decimal place.
			Assert.Same(second, well.workPoints[2].CurrentWorker);
			Assert.Equal(well.workPoints[2].visualPoint.position.x, second.transform.position.x, 1);
			Assert.Equal("honk", first.animator.CurrentState);
			Assert.Equal("idle", second.animator.CurrentState);

			run.Play("wait 0.7");
			Assert.Equal(new[] { second }, well.queue);
			Assert.Equal("honk", second.animator.CurrentState);
			// Once the first fireman is gone, the second moves to the waterPoint and rings.
			Assert.Same(second, well.waterPoint.CurrentWorker);
			Assert.Null(well.workPoints[2].CurrentWorker);

			string screen = run.Play("wait 4", "show");
			Assert.Matches("object #4 Obj_GardenTree sprite garden_tress_[2-5] state Act_None", screen);
			Assert.Matches("object #5 Obj_GardenTree sprite garden_tress_[2-5] state Act_None", screen);
			Assert.Contains("task plant_tree 2/", screen);
		}

		[Fact]
		public void AFiremanPlantsAWaterlilyAndTheWayOverTheWaterOpens()
		{
			// Level 22: waterlilies #3 and #4 in a row over the water, food #5 behind them.
			using var run = GameTests.PlayLevel(22);
			string screen = run.Play("click #4", "wait 0.1", "show");
			// Waterlily #4 cannot be reached before #3 is planted.
			Assert.Contains("text GUI/ActionPanels/NoWayPanel/Label: No way", screen);

			var fireman = Unit<Fireman>(2);
			screen = run.Play("click #3", "wait 0.6", "show");
			Assert.Equal("hit", fireman.animator.CurrentState);
			// The trailing space keeps "food 2" from matching a longer number.
			Assert.Contains("resources: food 2 ", screen);
			Assert.Contains("object #3 Obst_Waterlily sprite obst_waterlily state Act_Obst_Remove", screen);

			screen = run.Play("wait 2", "show");
			// A planted waterlily drops out of the dump.
			Assert.DoesNotContain("object #3 ", screen);
			Assert.Contains("task plant_waterlily 1/2", screen);
			screen = run.Play("click #4", "wait 3", "show");
			Assert.DoesNotContain("object #4 ", screen);
			Assert.Contains("task plant_waterlily 2/", screen);
		}

		[Fact]
		public void AFiremanDrivesTheKrakenOffAndABridgeIsLeft()
		{
			// Level 23: the kraken #3 holds the crossing to the food #4.
			using var run = GameTests.PlayLevel(23);
			var kraken = (Kraken)GameTests.Level(3);
			var model = Part<Animator>(kraken, "_animator");
			var bridge = Part<MeshRenderer>(kraken, "render");
			// The bridge's mesh is hidden while the kraken holds the crossing.
			Assert.False(bridge.enabled);

			var fireman = Unit<Fireman>(2);
			run.Play("click #3", "wait 0.6");
			Assert.Equal("hit", fireman.animator.CurrentState);
			run.Play("wait 2");
			Assert.Equal("Death", model.CurrentState);
			// At the kraken's death its collider is switched off, before the model is hidden and
			// the bridge shown.
			Assert.False(kraken.GetComponent<Collider>().enabled);
			Assert.Contains("task drive_away_kraken 1/", run.Play("show"));

			run.Play("wait 1.5");
			Assert.False(model.gameObject.activeSelf);
			Assert.True(bridge.enabled);
			Assert.Equal(1, Player.I.achievements[(int)AchievementType.NatureUnity]);

			// The way to the food is open.
			string screen = run.Play("click #4", "wait 4", "show");
			Assert.DoesNotContain("object #4 ", screen);
			Assert.Contains("task gather_food 3/", screen);
		}

		[Fact]
		public void AFiremanOpensAFernItsMammothGoesAndAWorkerWaitingThereGoesOn()
		{
			// Level 24: the fern #3 stands on the way to the wood #4.
			using var run = GameTests.PlayLevel(24);
			var fern = (Obstacle)GameTests.Level(3);
			var mammoth = fern.GetComponentInChildren<Sleepyhead>();
			var worker = Unit<Worker>(1);
			run.Play("click #4", "wait 1");
			// The worker is stopped and idle at (-150,-100), in front of the closed fern.
			Assert.Equal("-150,-100", At(worker));
			Assert.Equal("idle", worker.animator.CurrentState);
			Assert.False(fern.IsOpened);

			var fireman = Unit<Fireman>(2);
			run.Play("click #3", "wait 1.3");
			Assert.Equal("hit", fireman.animator.CurrentState);
			Assert.Equal("death", mammoth.animator.CurrentState);
			Assert.True(Part<GameObject>(mammoth, "_grid").activeSelf);
			// While the mammoth dies, the worker still has not moved.
			Assert.Equal("-150,-100", At(worker));

			string screen = run.Play("wait 1.5", "show");
			Assert.DoesNotContain("object #3 ", screen);
			// Unity's bool conversion of a destroyed object is false.
			Assert.False(mammoth);
			Assert.Contains("task drive_away_mammoth 1/2", screen);
			Assert.Equal("Run", worker.animator.CurrentState);
			// Once the fern opens, the worker runs on past -150.
			Assert.True(worker.transform.position.x > -150f);
			Assert.Contains("task remove_wood 1/", run.Play("wait 5", "show"));
			// On level 24 the mammoth earns no Hunter; level 28's does.
			Assert.Equal(0, Player.I.achievements[(int)AchievementType.Hunter]);
		}

		[Fact]
		public void WizardsCastOnTheTrollAndTheSleepyheadForTheConfigTimeAndTheyGo()
		{
			// Level 48: two wizards (#2), the troll #3 and the sleepyhead #5; a cast takes the config's 4 seconds.
			using var run = GameTests.PlayLevel(48);
			var troll = GameTests.Level(3);
			var first = Unit<Wizard>(2, 0);
			var second = Unit<Wizard>(2, 1);
			run.Play("click #3", "click #5", "wait 1");
			Assert.Equal("druidCast", first.animator.CurrentState);
			Assert.Equal("druidCast", second.animator.CurrentState);
			// The animator runs at half speed during the cast.
			Assert.Equal(0.5f, first.animator.speed);

			string screen = run.Play("wait 2.5", "show");
			Assert.Contains("object #3 Obst_Troll sprite obst_troll state Act_Obst_Remove", screen);
			Assert.Contains("object #5 Obst_Slepyhead sprite obst_slepyhead state Act_Obst_Remove", screen);
			// Mid-removal, the troll takes no clicks: its collider and UI item are off.
			Assert.False(troll.GetComponent<Collider>().enabled);
			Assert.False(troll.uiItem.enabled);

			screen = run.Play("wait 1.5", "show");
			Assert.DoesNotContain("object #3 ", screen);
			Assert.DoesNotContain("object #5 ", screen);
			Assert.Contains("task remove_troll 1/", screen);
			Assert.Contains("task drive_away_dinosaur 1/", screen);
			// On level 48 the troll earns no Fearless; level 26's does.
			Assert.Equal(0, Player.I.achievements[(int)AchievementType.Fearless]);
		}

		[Fact]
		public void TheTrollOnLevel26GivesFearlessAndTheFernsMammothOnLevel28GivesHunter()
		{
			using var run = GameTests.PlayLevel(26);
			run.Play("click #3", "wait 4");
			Assert.Equal(1, Player.I.achievements[(int)AchievementType.Fearless]);

			Player.I.CurrentLevel = 28;
			Application.LoadLevel("Game_temp");
			run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			// Confirms that #5 is the fern on level 28 before clicking it.
			Assert.Equal(ObjectType.Obst_Fern01, GameTests.Level(5).ObjectType);
			run.Play("click #5", "wait 1.5");
			Assert.Equal(1, Player.I.achievements[(int)AchievementType.Hunter]);
		}

		[Fact]
		public void AHumoristDoublesAMillsProductionForTwentySecondsFromALevel1House()
		{
			// Level 25: humorist's house #2, mill #3 (10 seconds a batch of food).
			using var run = GameTests.PlayLevel(25);
			var mill = (ProductionBuilding)GameTests.Level(3);
			var humorist = Unit<Humorist>(2);
			string screen = run.Play("click #3", "wait 1", "show");
			Assert.Same(humorist, mill.CurrentHumorist);
			Assert.Contains("object #3 Obj_Mill01 sprite obj_mill01 state Act_Obj_SpeedUpProduction level 1", screen);
			// A humorist from a level-1 house works 20 s.
			Assert.Contains("text WorkPanel(Clone)/Timer: 00:20", screen);

			// Half the time: the food is there after 6 seconds of the level instead of 10.
			run.Play("wait 4.5");
			Assert.NotNull(mill.product);
			// The batch made during the speed-up gives double reward.
			Assert.Equal(2, mill.product.RewardMultiplier);

			screen = run.Play("wait 14.5", "show");
			// At 1 + 4.5 + 14.5 = 20 s the speed-up is still running; at 21.2 s it has ended.
			Assert.Contains("state Act_Obj_SpeedUpProduction level 1", screen);
			screen = run.Play("wait 1.2", "show");
			Assert.Contains("object #3 Obj_Mill01 sprite obj_mill01 state Act_None level 1", screen);
			run.Play("wait 2.5");
			// The mill only lets go of the humorist some seconds after the speed-up ends.
			Assert.Null(mill.CurrentHumorist);
		}

		[Fact]
		public void ClickingTheBuildingAgainTakesItsQueuedSpeedUpOffTheQueue()
		{
			// Level 25: the only humorist speeds up the mill #3; the sawmill #4 waits its turn.
			using var run = GameTests.PlayLevel(25);
			var sawmill = GameTests.Level(4);
			run.Play("click #3", "click #4");
			// With the only humorist busy at the mill, the sawmill's speed-up waits in the queue.
			Assert.Contains(ActionsQueueManager.I.actionsQueue, a => a.target == sawmill && a.action == ActionType.Act_Obj_SpeedUpProduction);

			string screen = run.Play("click #4", "show");
			Assert.Empty(ActionsQueueManager.I.actionsQueue);
			Assert.Contains("object #4 Obj_Sawmill01 sprite obj_sawmill01 state Act_None level 1", screen);
			// The second click removes the queued action and opens no action panel.
			Assert.DoesNotContain("ActionPanels", screen);
		}

		[Fact]
		public void AHumoristFromALevel2HouseWorksThirtySeconds()
		{
			// Level 47: two humorists (#2) and the mill #3.
			using var run = GameTests.PlayLevel(47);
			string screen = run.Play("click #3", "wait 1", "show");
			// A level-2 house gives 30 s.
			Assert.Contains("text WorkPanel(Clone)/Timer: 00:30", screen);
		}
	}
}
