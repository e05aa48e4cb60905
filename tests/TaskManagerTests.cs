using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// TaskManager's counting rules: which removed or finished objects count for which task.
	public class TaskManagerTests
	{
		// Level 1 at its start panel, its tasks replaced by these.
		static GameRun WithTasks(params (TaskType type, int amount)[] tasks)
		{
			var run = GameTests.OpenLevel();
			var level = LevelDataManager.I.LevelData;
			// Cleared first, so only the given tasks are set.
			TaskManager.I.ClearAll();
			TaskManager.I.LoadData(level.start_condition, level.end_condition, tasks.Select(t => new LDTask { task_type = (int)t.type, task_amount = t.amount }).ToList());
			return run;
		}

		// Objects of these types placed on the level as its file would place them, with new ids.
		static List<BaseMapObject> Place(int additionalInfo1, params ObjectType[] types)
		{
			// Ids start past the highest on the level, so they never clash with the level's own
			// objects.
			int firstId = ObjectsManager.I.objectsList.Max(o => o.ObjectID) + 1;
			// Point ids cycle through 1 to 9.
			var objects = types.Select((type, i) => new LDObject { id = firstId + i, type = (int)type, object_pointId = 1 + i % 9, additionalInfo_1 = additionalInfo1 }).ToList();
			ObjectsManager.I.LoadData(objects);
			return objects.Select(o => (BaseMapObject)ObjectsManager.I.GetObjectById(o.id)).ToList();
		}

		static void Remove(BaseMapObject obj)
		{
			// Calls the hook that runs before an object is destroyed, so the object counts without
			// being played.
			GameLogicManager.I.BeforeObjectDestroyed(obj);
		}

		static int Have(int slot)
		{
			return TaskManager.I.taskHaveAmount[slot];
		}

		[Fact]
		public void PitsWoodsStonesSwampsAndBridgesOfAnySizeCountAsTheirFirstKind()
		{
			// As the first commit has it, the two largest bridges count as stones.
			using var run = WithTasks((TaskType.remove_pit, 3), (TaskType.remove_wood, 3), (TaskType.remove_stone, 5), (TaskType.remove_swamp, 3), (TaskType.build_bridge, 2));
			bool completed = false;
			TaskManager.I.event_tasksCompleted += () => completed = true;
			var objects = Place(0,
				ObjectType.Obst_Pit01, ObjectType.Obst_Pit02, ObjectType.Obst_Pit03,
				ObjectType.Obst_Wood01, ObjectType.Obst_Wood02, ObjectType.Obst_Wood03,
				ObjectType.Obst_Stone01, ObjectType.Obst_Stone02, ObjectType.Obst_Stone03,
				ObjectType.Obst_Swamp01, ObjectType.Obst_Swamp02, ObjectType.Obst_Swamp03,
				ObjectType.Obst_Bridge01, ObjectType.Obst_Bridge02, ObjectType.Obst_Bridge03, ObjectType.Obst_Bridge04);
			foreach (var obj in objects)
			{
				Remove(obj);
			}
			// Stones get 3 stones plus Bridge03 and Bridge04, 5 in all; the sixth slot is unused
			// and stays 0.
			Assert.Equal(new[] { 3, 3, 5, 3, 2, 0 }, TaskManager.I.taskHaveAmount);

			// All counted: the tasks complete a tenth of a second later.
			Assert.False(completed);
			// 0.2 seconds covers the tenth-second delay.
			run.Play("wait 0.2");
			Assert.True(completed);
		}

		[Fact]
		public void ASeventhTaskIsLeftOutAndTheFirstSixStillCount()
		{
			using var run = WithTasks((TaskType.remove_wood, 1), (TaskType.remove_stone, 1), (TaskType.remove_pit, 1),
				(TaskType.remove_swamp, 1), (TaskType.build_bridge, 1), (TaskType.plant_waterlily, 1), (TaskType.remove_wood, 2));
			Remove(Place(0, ObjectType.Obst_Wood01)[0]);
			// Only six slots exist: the seventh task is dropped, so the wood counts only in slot
			// 0.
			Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, TaskManager.I.taskHaveAmount);
		}

		[Fact]
		public void AWaterlilyWithAKrakenDoesNotCount()
		{
			using var run = WithTasks((TaskType.plant_waterlily, 2));
			// additionalInfo_1 of 1 places the waterlily with its kraken.
			Remove(Place(1, ObjectType.Obst_Waterlily)[0]);
			Assert.Equal(0, Have(0));
			Remove(Place(0, ObjectType.Obst_Waterlily)[0]);
			Assert.Equal(1, Have(0));
		}
	}
}
