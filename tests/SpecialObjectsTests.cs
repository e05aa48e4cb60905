/*
 * Plays the special objects of levels 30 to 43 and checks the unit sent for each one, the
 * resources it costs, how it changes on the map and the task it counts for. Each test clicks
 * objects by id (#4, #8, #10, #11), reads the units out and the resources right after, then polls
 * until work is done. UnitsOut lists the active workers of every house, TaskHave finds a task's
 * counter by its type, and Resources prints the four amounts in the order food, wood, stone, gem.
 * Every level starts with "6 10 10 2", so each expected string shows a cost by its difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Levels 30..45: the restorable objects, portals, the cableway, the altar and the epic buildings, played from a new profile.
	public class SpecialObjectsTests
	{
		/// <summary>
		/// A worker counts as out while its game object is active; the tests expect none once
		/// everyone is home.
		/// </summary>
		static IEnumerable<Unit> UnitsOut()
		{
			return ObjectsManager.I.housesList.SelectMany(h => h.workers).Where(u => u.gameObject.activeSelf);
		}

		static int TaskHave(TaskType task)
		{
			var tasks = TaskManager.I;
			// taskType holds each slot's task as an int. If the task is absent, IndexOf gives -1
			// and the indexing throws.
			return tasks.taskHaveAmount[Array.IndexOf(tasks.taskType, (int)task)];
		}

		static string Resources()
		{
			var have = Player.I.ResourcesHave;
			return have.food + " " + have.wood + " " + have.stone + " " + have.gem;
		}

		// What shows the restoration besides the sprite.
		static void AssertRestoredLook(BaseObject obj)
		{
			// Only these types have marks besides the sprite. Any other object, such as the net or
			// the megalith, passes without a check here.
			switch (obj)
			{
				case DeadTree tree:
					Assert.True(tree.sprite_flowers.GetComponent<Renderer>().enabled);
					Assert.True(((List<GameObject>)Example.Kit.Get(tree, "_particles"))[0].activeSelf);
					break;
				case MagicTree tree:
					Assert.True(tree.m_Animator.isPlaying);
					break;
				case Beehives _:
					// Restoring the beehives removes object 10 from the level.
					Assert.Null(GameTests.Level(10));
					break;
				case Tower tower:
					Assert.True(((GameObject)Example.Kit.Get(tower, "signal")).activeSelf);
					break;
				case Statue statue:
					Assert.True(statue.signal.activeSelf);
					break;
			}
		}

		[Theory]
		[InlineData(30, "Wizard", "obj_deadtree_0_1", "garden_tress_1", TaskType.restore_tree, "4 10 10 2")]
		[InlineData(31, "Worker", "stonehenge_part_1_broken", "stonehenge_part_1_norm", TaskType.build_megalith, "6 10 5 2")]
		[InlineData(32, "Wizard", "obj_magictree", "obj_magictree", TaskType.take_seed, "4 10 10 1")]
		[InlineData(33, "Worker", "beehive_1_destroy", "beehive_1", TaskType.restore_beehive, "4 7 10 2")]
		[InlineData(34, "Worker", "fish_net_broken", "fish_net", TaskType.restore_net, "6 7 10 2")]
		[InlineData(35, "Worker", "tower", "tower", TaskType.burn_signal_fire, "6 7 8 2")]
		[InlineData(36, "Worker", "port_broken", "port", TaskType.restore_wharf, "6 6 8 2")]
		[InlineData(40, "Worker", "statue_broken", "statue", TaskType.build_statue, "6 10 6 2")]
		public void EachRestorableIsRestoredByItsUnitForItsCostChangesItsLookAndCounts(int level, string unit, string broken, string restored, TaskType task, string resourcesLeft)
		{
			// Trace for level 30: a Wizard goes out, and "4 10 10 2" from "6 10 10 2" is a cost of
			// 2 food.
			using var run = GameTests.PlayLevel(level);
			var obj = GameTests.Level(4);
			Vector3 position = obj.transform.position;
			Assert.Equal(broken, obj.spriteObject.CurrentSprite.name);
			Assert.Equal("6 10 10 2", Resources());

			run.Play("click #4", "wait 0.3");
			Assert.Equal(unit, UnitsOut().Single().GetType().Name);
			Assert.Equal(resourcesLeft, Resources());
			// The cost is taken when the unit leaves, but the task counts only when the work is
			// done.
			Assert.Equal(0, TaskHave(task));

			run.Until(() => TaskHave(task) == 1, 10f);
			run.Until(() => obj.spriteObject.CurrentSprite.name == restored, 1f);
			AssertRestoredLook(obj);
			if (obj is Wharf)
			{
				// The restored wharf also moves 20 down, compared to 3 decimal places.
				Assert.Equal(position.y - 20f, obj.transform.position.y, 3);
			}

			// Restored, it asks for nothing more.
			Assert.Equal(ActionType.Act_None, GameLogicManager.I.GetAvailableAction(obj, true));
			// A second click on the restored object costs nothing and leaves the count at 1.
			Assert.Contains("task " + task + " 1/", run.Play("click #4", "wait 0.3", "show"));
			Assert.Equal(resourcesLeft, Resources());
		}

		[Fact]
		public void ActivatingOnePortalActivatesItsPairAndAWorkerCrossingThemIsTeleported()
		{
			using var run = GameTests.PlayLevel(37);
			var near = (Portal)GameTests.Level(4);
			var far = (Portal)GameTests.Level(10);
			Assert.Equal("obj_portal_1_0_disabled", near.spriteObject.CurrentSprite.name);

			// Closed portals are no way to the wood behind them.
			Assert.Contains("text GUI/ActionPanels/NoWayPanel/Label: No way", run.Play("click #11", "show"));

			// The Wizard activates portal #4, and #10 is activated with it.
			run.Play("click #4", "wait 0.3");
			Assert.IsType<Wizard>(UnitsOut().Single());
			run.Until(() => near.isActivated, 8f);
			Assert.True(far.isActivated);
			Assert.Equal("obj_portal_1_0", near.spriteObject.CurrentSprite.name);
			Assert.Equal("obj_portal_1_0", far.spriteObject.CurrentSprite.name);
			Assert.Equal(1, TaskHave(TaskType.enable_portal));
			run.Until(() => !UnitsOut().Any(), 3f);

			// The worker steps into the near portal and comes out of the far one: never between them.
			run.Play("click #11");
			var worker = UnitsOut().Single();
			var xs = new List<float>();
			// Samples the worker's x every 0.05 seconds, at most 60 times, until wood #11 is gone.
			// The samples reach past 440 and never fall between 200 and 400, so the worker jumps
			// across instead of walking.
			for (int i = 0; i < 60 && GameTests.Level(11) != null; i++)
			{
				run.Play("wait 0.05");
				xs.Add(worker.transform.position.x);
			}
			Assert.Contains(xs, x => x > 440f);
			Assert.DoesNotContain(xs, x => x > 200f && x < 400f);
			run.Until(() => worker.isAtHome, 4f);
			Assert.Equal(13, Player.I.ResourcesHave.wood);
		}

		[Fact]
		public void RestoringACablewayStationRestoresItsPairAndTheCabinCarriesWorkersAcross()
		{
			using var run = GameTests.PlayLevel(38);
			var near = (Cableway)GameTests.Level(4);
			var far = (Cableway)GameTests.Level(10);
			Assert.Equal("station_destroy_2", far.spriteObject.CurrentSprite.name);

			// The far station is reached only by the cableway.
			Assert.Contains("text GUI/ActionPanels/NoWayPanel/Label: No way", run.Play("click #10", "show"));

			run.Play("click #4", "wait 0.3");
			Assert.IsType<Worker>(UnitsOut().Single());
			// Sending the worker costs 4 wood and 2 stone, so wood is down to 6.
			Assert.Equal("6 6 8 2", Resources());
			run.Until(() => near.isRestore, 8f);
			Assert.True(far.isRestore);
			Assert.Equal("station_1", near.spriteObject.CurrentSprite.name);
			Assert.Equal("station_2", far.spriteObject.CurrentSprite.name);
			Assert.Equal(1, TaskHave(TaskType.build_cableway));
			// Within 0.2 seconds of the restoration the cabin has moved from where it stood.
			Vector3 cabin = near.Cabin.transform.position;
			run.Play("wait 0.2");
			Assert.NotEqual(cabin, near.Cabin.transform.position);

			// The worker waits hidden at the near station until the cabin reaches the far one, then walks on.
			run.Play("click #11");
			var worker = UnitsOut().Single();
			// The worker's model hides at the near station, x below 200. It shows again within 50
			// to the right of the far station, while the cabin is near the far station's cabin
			// point.
			run.Until(() => !worker.modelTransfrom.gameObject.activeSelf, 4f);
			Assert.True(worker.transform.position.x < 200f);
			run.Until(() => worker.modelTransfrom.gameObject.activeSelf, 5f);
			Assert.InRange(worker.transform.position.x, far.transform.position.x, far.transform.position.x + 50f);
			Assert.True(Vector3.Distance(near.Cabin.transform.position, far.CabinRightStation.position) < 30f);

			// It takes the wood and rides back home.
			run.Until(() => worker.isAtHome, 12f);
			// 6 wood after the cost, plus 3 from the wood, makes 9.
			Assert.Equal(9, Player.I.ResourcesHave.wood);
		}

		[Fact]
		public void TheRestoredAltarProducesResourcesAWorkerCollectsForTheirAltarReward()
		{
			using var run = GameTests.PlayLevel(39);
			var altar = (Altar)GameTests.Level(4);
			Assert.Equal("altar_broken", altar.spriteObject.CurrentSprite.name);

			// Broken, it makes nothing.
			run.Play("wait 12");
			// Twelve seconds while broken make no product.
			Assert.Null(altar.product);

			run.Play("click #4", "wait 0.3");
			Assert.IsType<Wizard>(UnitsOut().Single());
			// The Wizard costs 3 stone and 1 gem.
			Assert.Equal("6 10 7 1", Resources());
			run.Until(() => altar.isRestored, 8f);
			Assert.Equal("altar", altar.spriteObject.CurrentSprite.name);
			Assert.Equal(1, TaskHave(TaskType.restore_altar));

			// The config's 10 seconds, then the item flies out.
			run.Play("wait 9.5");
			// After 9.5 seconds there is still no product; it has to come within the next 3.
			Assert.Null(altar.product);
			run.Until(() => altar.product != null, 3f);
			var product = (Obstacle)altar.product;
			Assert.Equal(ObjectType.Obj_Altar, product.creator);
			Assert.Contains(product.ObjectType, new[] { ObjectType.Res_Food, ObjectType.Res_Wood, ObjectType.Res_Stone, ObjectType.Res_Gem });

			var before = new ResourcesAmount(Player.I.ResourcesHave);
			var reward = ObjectsDataManager.I.GetAltarReward(product.ObjectType);
			// Whatever the product's type, its reward is one unit of one resource.
			Assert.Equal(1, reward.food + reward.wood + reward.stone + reward.gem);
			run.Play("click #" + product.ObjectID);
			var worker = UnitsOut().Single();
			run.Until(() => worker.isAtHome, 6f);
			Assert.Null(GameTests.Level(product.ObjectID));
			// Checks all four amounts by index, each raised by exactly that slot of the reward.
			for (int r = 0; r < 4; r++)
			{
				Assert.Equal(before[r] + reward[r], Player.I.ResourcesHave[r]);
			}
		}

		[Theory]
		[InlineData(41, "obj_castle", TaskType.restore_castle, "Castle")]
		[InlineData(42, "res_key", TaskType.gather_key, "Key")]
		[InlineData(43, "res_crown", TaskType.gather_crown, "Crown")]
		public void AnEpicBuildingIsRemovedStageByStageAndCountsOnlyAtItsLastStage(int level, string sprite, TaskType task, string title)
		{
			using var run = GameTests.PlayLevel(level);
			var epic = (Obstacle)GameTests.Level(8);
			Assert.Equal(sprite, epic.spriteObject.CurrentSprite.name);
			// Hovering shows the object's title in a panel; unhover closes it again.
			Assert.Contains("/Title: " + title + "\n", run.Play("hover #8", "wait 0.6", "show"));
			run.Play("unhover #8");

			run.Play("click #8", "wait 0.3");
			Assert.IsType<Worker>(UnitsOut().Single());
			// The first stage costs 2 food, 3 wood and 3 stone. The second costs the same, which
			// brings "4 7 7 2" down to "2 4 4 2".
			Assert.Equal("4 7 7 2", Resources());
			// After stage one the sprite ends in _2, the task is still 0 and the object stays
			// clickable.
			run.Until(() => epic.spriteObject.CurrentSprite.name == sprite + "_2", 10f);
			Assert.Equal(0, TaskHave(task));
			Assert.NotNull(GameTests.Level(8));
			Assert.True(epic.uiItem.IsClickable);

			run.Play("click #8");
			run.Until(() => epic.spriteObject.CurrentSprite.name == sprite + "_3", 10f);
			Assert.Equal(1, TaskHave(task));
			Assert.Equal("2 4 4 2", Resources());

			// Done: it stays, but can no longer be clicked.
			Assert.NotNull(GameTests.Level(8));
			// At _3 the task is counted once. Later clicks change neither the resources nor the
			// count.
			Assert.False(epic.uiItem.IsClickable);
			run.Play("wait 2", "click #8", "wait 1");
			Assert.Equal("2 4 4 2", Resources());
			Assert.Equal(1, TaskHave(task));
		}
	}
}
