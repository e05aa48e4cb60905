/*
 * Finds the running tutorial with FindObjectOfType and takes the name of its first active child as
 * the shown step. The tests press the tutorial's TutorialButton hints and then check the effect on
 * the game: the target's currentAction_passive, the actions queue, AppTimer's gameTimeScale and
 * the UIBlocker object. Step tells three states apart: a step shown, a tutorial with no step
 * shown, and no tutorial at all. Level and Obj come from GameTests through the static using.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TimeManagerEngine.Tests.GameTests;

namespace TimeManagerEngine.Tests
{
	// The tutorials of levels 2, 3, 7, 9, 10, 12 and 13, played from a new profile, and the game's tutorial switch.
	public class TutorialsTests
	{
		static TutorialImplementation Tutorial()
		{
			// Returns the first TutorialImplementation Unity finds, or null when the scene holds
			// none.
			return UnityEngine.Object.FindObjectOfType<TutorialImplementation>();
		}

		// The shown step of the running tutorial ("Step2"), "" while none shows, null when no tutorial runs.
		static string Step()
		{
			var tutorial = Tutorial();
			if (tutorial == null)
			{
				return null;
			}
			// Only direct children are checked, in order, and the first active one wins.
			foreach (Transform step in tutorial.transform)
			{
				if (step.gameObject.activeSelf)
				{
					return step.name;
				}
			}
			return "";
		}

		static bool InQueue(int id)
		{
			// Matches by the target's ObjectID across every queued action.
			return ActionsQueueManager.I.actionsQueue.Any(a => a.target.ObjectID == id);
		}

		[Fact]
		public void Level2TeachesClearingTakingBuildingProductionAndTheUpgradeStepByStep()
		{
			// It waits for the game time: not under the start panel nor the start message.
			using var run = OpenLevel(2);
			Assert.Equal("", Step());
			run.Play("click ButtonOk", "wait 1.5");
			Assert.Equal("", Step());
			string screen = run.Play("click ButtonOk", "wait 0.1", "show");
			Assert.Contains("text Managers/TutorialsManager/Tutorial02(Clone)/Step1/Hint: Tap the fallen tree: your worker clears it for wood.", screen);
			// While a hint shows, the UIBlocker is active.
			Assert.True(Obj("UIBlocker").activeSelf);

			// The tree: hidden while the worker works, then the food once it is done.
			run.Play("click TutorialButton");
			// After a TutorialButton press, the step hides ("") while the worker carries out the
			// action.
			Assert.Equal(ActionType.Act_Obst_Remove, Level(2).currentAction_passive);
			Assert.Equal("", Step());
			run.Until(() => Step() == "Step2", 5f);
			// The fallen tree yields 5 wood.
			run.Until(() => Player.I.ResourcesHave.wood == 5, 2f);
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Res_Take, Level(3).currentAction_passive);
			run.Until(() => Step() == "Step3", 5f);
			Assert.Equal(7, Player.I.ResourcesHave.food);

			// The house area, then both stones.
			run.Play("click TutorialButton");
			run.Until(() => Step() == "Step4", 10f);
			Assert.Equal(ObjectType.Obj_House01, Level(6).ObjectType);
			// "#2" is the second TutorialButton: one button for each stone.
			run.Play("click TutorialButton", "click TutorialButton#2");
			Assert.Equal(ActionType.Act_Res_Take, Level(4).currentAction_passive);
			Assert.Equal(ActionType.Act_Res_Take, Level(5).currentAction_passive);
			Assert.Equal("", Step());
			run.Until(() => Step() == "Step5", 6f);

			// The sawmill; its wood once it is made; the upgrade of the house once the wood is in
			// (the food is above 3 all along: the wood step still waits for the wood).
			run.Play("click TutorialButton");
			run.Until(() => Step() == "Step6", 12f);
			Assert.Equal(ObjectType.Obj_Sawmill01, Level(7).ObjectType);
			run.Play("click TutorialButton");
			run.Until(() => Step() == "Step7", 12f);
			// The sawmill's product only exists once Step7 is reached, so it is read here.
			var wood = ((ProductionBuilding)Level(7)).product;
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Res_Take, wood.currentAction_passive);
			run.Until(() => Step() == "Step8", 6f);
			Assert.Equal(5, Player.I.ResourcesHave.wood);
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Obj_Upgrade, Level(1).currentAction_passive);
			// Null means the tutorial object is gone once the upgrade ends it; the blocker goes
			// with it.
			run.Until(() => Step() == null, 10f);
			Assert.Equal(ObjectType.Obj_House02, Level(1).ObjectType);
			Assert.False(Obj("UIBlocker").activeSelf);
		}

		[Fact]
		public void Level3StopsTheTimeWhileATreeWaitsInTheQueueThenTakesItOff()
		{
			using var run = PlayLevel(3);
			Assert.Equal("Step1", Step());
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Obst_Remove, Level(2).currentAction_passive);
			Assert.Equal("Step2", Step());
			// Step2 stops the game time while the tree waits in the queue.
			run.Until(() => AppTimer.I.gameTimeScale == 0f, 1f);

			run.Play("click TutorialButton");
			Assert.True(InQueue(4));
			Assert.Equal("Step3", Step());
			run.Play("click TutorialButton");
			// Pressing the Step3 button takes tree #4 off the queue and sets the time scale back
			// to 1.
			Assert.False(InQueue(4));
			Assert.Equal(1f, AppTimer.I.gameTimeScale);
			Assert.Null(Step());
		}

		[Fact]
		public void Level7GoesOnOnceTheSpeedBoostWorksThenSendsAFastWorkerToTheStone()
		{
			using var run = PlayLevel(7);
			Assert.Equal("Step1", Step());
			run.Play("wait 1");
			// Step1 stays for the whole second and only moves on after the boost click.
			Assert.Equal("Step1", Step());
			run.Play("click BoostMovementSpeed", "wait 0.1");
			Assert.Equal("Step2", Step());
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Obst_Remove, Level(5).currentAction_passive);
			Assert.Null(Step());
		}

		[Fact]
		public void Level9QueuesThreeActionsForTwoWorkersThenTakesTheThirdOff()
		{
			using var run = PlayLevel(9);
			run.Play("click TutorialButton", "click TutorialButton#2");
			Assert.Equal("Step1", Step());
			// With two workers already busy, the third action can only be queued.
			run.Play("click TutorialButton#3");
			Assert.Equal(ActionType.Act_Obst_Remove, Level(5).currentAction_passive);
			Assert.Equal(ActionType.Act_Res_Take, Level(8).currentAction_passive);
			Assert.True(InQueue(9));
			Assert.Equal("Step2", Step());

			run.Play("click TutorialButton");
			Assert.False(InQueue(9));
			// Once taken off the queue, object #9 has no action.
			Assert.Equal(ActionType.Act_None, Level(9).currentAction_passive);
			Assert.Null(Step());
		}

		[Fact]
		public void Level10TradesAtTheHallAndEndsWhenTheTradeIsDone()
		{
			using var run = PlayLevel(10);
			Assert.Equal("Step1", Step());
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Res_Take, Level(2).currentAction_passive);
			Assert.Equal("", Step());
			// Unlike the other steps, the trade leaves the UIBlocker off while no step shows.
			Assert.False(Obj("UIBlocker").activeSelf);
			run.Until(() => Step() == null, 8f);
			run.Until(() => Player.I.ResourcesHave.food == 4, 2f);
		}

		[Fact]
		public void Level12PointsAtTheGremlinThenItsTipSendsTheFiremanAndItEndsWhenTheGremlinIsGone()
		{
			using var run = PlayLevel(12);
			Assert.Equal("Step1", Step());
			Assert.False(Obj("TutorialArrow").activeSelf);
			// The arrow stays inactive until a gremlin appears, up to 13 s in.
			run.Until(() => UnityEngine.Object.FindObjectOfType<Gremlin>() != null, 13f);
			var gremlin = UnityEngine.Object.FindObjectOfType<Gremlin>();
			var arrow = Obj("TutorialArrow");
			Assert.True(arrow.activeSelf);
			// The arrow is parented to the gremlin so that it follows it.
			Assert.Equal(gremlin.transform, arrow.transform.parent);

			run.Until(() => Step() == "Step2", 2.5f);
			run.Play("click TutorialButton");
			Assert.Equal(ActionType.Act_Obj_Demolish, gremlin.currentAction_passive);
			Assert.Equal("Step3", Step());
			run.Until(() => Step() == null, 15f);
			// Unity's == reports a destroyed object as null, so this waits for the gremlin's
			// removal.
			run.Until(() => gremlin == null, 2f);
		}

		[Fact]
		public void Level13WaitsForTheChestThenItsTipOpensItAndItEndsWhenTheChestDies()
		{
			using var run = PlayLevel(13);
			Assert.Equal("Step1", Step());
			run.Play("click TutorialButton");
			Assert.Equal("", Step());
			run.Until(() => UnityEngine.Object.FindObjectOfType<Chest>() != null, 6f);
			var chest = UnityEngine.Object.FindObjectOfType<Chest>();
			// The arrow is moved under the chest once the chest appears.
			Assert.Equal(chest.transform, Obj("TutorialArrow").transform.parent);

			run.Until(() => Step() == "Step2", 2.5f);
			run.Play("click TutorialButton");
			Assert.Equal("Blink", chest.animator.CurrentState);
			Assert.Equal("Step3", Step());
			// Two clicks on object #20, 1.2 s apart, end the chest and with it the tutorial.
			run.Play("wait 1.2", "click #20", "wait 1.2", "click #20", "wait 0.5");
			Assert.True(chest == null);
			Assert.Null(Step());
		}

		[Fact]
		public void InRelaxModeLevel13SkipsItsFirstHintAndWaitsForTheChest()
		{
			using var run = GameTests.NewPlayer();
			// Relax mode is chosen in the settings before the level loads.
			run.Play("click ButtonSettings", "wait 1", "click ButtonMode", "wait 1", "click ToggleRelax", "click ButtonOk", "wait 1");
			Player.I.CurrentLevel = 13;
			Application.LoadLevel("Game_temp");
			run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			Assert.Equal("", Step());
			// In relax mode Step1 never shows; Step2 comes once the chest appears.
			run.Until(() => Step() == "Step2", 8f);
		}

		[Fact]
		public void OtherLevelsStartNoTutorialAndShowNoTutorialButton()
		{
			using var run = PlayLevel(1);
			string screen = run.Play("wait 1", "show");
			// Level 1 has no tutorial, so the bottom panel shows no ButtonTutorial.
			Assert.DoesNotContain("ButtonTutorial", screen);
			Assert.Null(Tutorial());
		}

		[Fact]
		public void SwitchingTutorialsOffHidesTheRunningOneAndTheNextLevelStartsNoneAndOnAgainReloadsTheLevelWithIt()
		{
			using var run = PlayLevel(2);
			string screen = run.Play("show");
			Assert.Contains("text GUI/BottomPanel/ButtonTutorial/Label: Disable tutorial", screen);
			Assert.Equal("Step1", Step());

			// Off through the confirm: the tutorial and the blocker go.
			screen = run.Play("click ButtonTutorial", "wait 1", "show");
			Assert.Contains("windows: ConfirmPanel", screen);
			Assert.Contains("text GUI/Windows/ConfirmPanel/Title: Disable tutorial", screen);
			screen = run.Play("click ButtonYes", "wait 1", "show");
			// The switch is stored on the player as TutorialEnabled.
			Assert.False(Player.I.TutorialEnabled);
			Assert.Null(Step());
			Assert.False(Obj("UIBlocker").activeSelf);
			Assert.Contains("text GUI/BottomPanel/ButtonTutorial/Label: Enable tutorial", screen);

			// The next tutorial level starts none.
			Player.I.CurrentLevel = 3;
			Application.LoadLevel("Game_temp");
			run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			// With the switch off, level 3's tutorial never starts.
			Assert.Null(Step());

			// On again: the level starts anew, with its tutorial once the game time runs.
			screen = run.Play("click ButtonTutorial", "wait 1", "click ButtonYes", "wait 2", "show");
			Assert.True(Player.I.TutorialEnabled);
			Assert.Contains("windows: StartPanel", screen);
			// As in level 2, the tutorial waits under the start panel with no step shown.
			Assert.Equal("", Step());
			run.Play("click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			Assert.Equal("Step1", Step());
			// The reloaded tutorial is level 3's own implementation.
			Assert.IsType<TutorialImplementation03>(Tutorial());
		}
	}
}
