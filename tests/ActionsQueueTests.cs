using System.Linq;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// The action queue on level 1 (one worker): click order, resources taken when an action starts, a second click dequeues.
	public class ActionsQueueTests
	{
		/// <summary>
		/// Object IDs of the waiting actions, in queue order. InProgress gives the ones being
		/// worked on.
		/// </summary>
		static int[] Queued()
		{
			return ActionsQueueManager.I.actionsQueue.Select(a => a.target.ObjectID).ToArray();
		}

		static int[] InProgress()
		{
			return ActionsQueueManager.I.actionsInProgress.Select(a => a.target.ObjectID).ToArray();
		}

		[Fact]
		public void ActionsStartInClickOrderAsTheWorkerGetsFree()
		{
			using var run = GameTests.PlayLevel();
			run.Play("click #2", "click #8", "click #5");
			// With one worker only the first click starts; the other two wait in click order.
			Assert.Equal(new[] { 2 }, InProgress());
			Assert.Equal(new[] { 8, 5 }, Queued());
			Assert.Equal(ActionType.Act_Obst_Remove, ActionsQueueManager.I.actionsInProgress[0].action);

			// The first is done when its worker comes home with the wood.
			run.Play("wait 4.5");
			Assert.Equal(new[] { 8 }, InProgress());
			Assert.Equal(new[] { 5 }, Queued());

			// This is 10 s after the first click. The second action is done too, and #5's
			// Act_Res_Take has started.
			run.Play("wait 5.5");
			Assert.Equal(new[] { 5 }, InProgress());
			Assert.Empty(Queued());
			Assert.Equal(ActionType.Act_Res_Take, ActionsQueueManager.I.actionsInProgress[0].action);
		}

		[Fact]
		public void TheCostIsTakenWhenTheActionStartsNotWhenItIsQueued()
		{
			using var run = GameTests.PlayLevel();
			run.Play("click #2", "wait 5");
			Assert.Equal(5, Player.I.ResourcesHave.wood);

			// #6 waits behind #8, so its building cost is not taken yet and wood stays at 5.
			run.Play("click #8", "click #6");
			Assert.Equal(new[] { 6 }, Queued());
			Assert.Equal(5, Player.I.ResourcesHave.wood);
			Assert.Equal(ActionType.Act_None, GameTests.Level(6).currentAction_passive);

			// The worker brings 5 wood home and goes on to build: 3 wood are taken at once.
			run.Play("wait 4.5");
			Assert.Equal(new[] { 6 }, InProgress());
			// 5 held, plus 5 brought home, minus 3 for the building, gives 7.
			Assert.Equal(7, Player.I.ResourcesHave.wood);
			Assert.Equal(ActionType.Act_Obj_Build, GameTests.Level(6).currentAction_passive);
			// The item is switched off while the object is built, so a click cannot reach it.
			Assert.False(GameTests.Level(6).uiItem.enabled);
		}

		[Fact]
		public void ClickingAQueuedObjectAgainTakesItOutOfTheQueue()
		{
			using var run = GameTests.PlayLevel();
			run.Play("click #2", "click #8", "click #5");
			Assert.Equal(new[] { 8, 5 }, Queued());

			// A second click on #8 while it is queued removes it. #5 moves up and starts once #2
			// is done.
			run.Play("click #8");
			Assert.Equal(new[] { 5 }, Queued());
			run.Play("wait 4.5");
			Assert.Equal(new[] { 5 }, InProgress());
		}
	}
}
