/*
 * Plays levels through GameRun scripts of clicks, waits and screen dumps, then checks the tasks
 * panel, the level timer and its stars, the finish effect and panel, where Continue leads, and the
 * progress the map shows. Most checks follow a wait or an Until poll with a time limit, because
 * each game reaction plays out over game time. LevelTime and FinishEffect read the running game's
 * state. FinishLevel1 plays level 1 to its end and is shared by three tests, so its clicks have to
 * match level 1's object ids.
 */
using System;
using System.Linq;
using TimeManagerEngine.Example;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// A level's tasks, timer and stars, its end on the finish panel, and the progress it leaves on the map.
	public class ProgressTests
	{
		/// <summary>
		/// Seconds counted so far by the timer panel, read by name from its levelTime value.
		/// </summary>
		static float LevelTime()
		{
			return (float)Kit.Get(TimerPanel.I, "levelTime");
		}

		/// <summary>
		/// Null until the finish effect object exists in the scene, which is what FinishLevel1
		/// polls for.
		/// </summary>
		static EffectFinishLevel FinishEffect()
		{
			return UnityEngine.Object.FindObjectOfType<EffectFinishLevel>();
		}

		// Level 1's tasks done by one worker: both fallen trees, the food, then the house; returns when the finish effect starts.
		static void FinishLevel1(GameRun run)
		{
			// Ids #2 and #8 are the trees, #5 the food and #6 the house. The house is clicked only
			// after a 16-second wait, so the wood from the cleared trees can arrive first, as the
			// tasks test checks before it builds.
			run.Play("click #2", "click #8", "click #5", "wait 16", "click #6");
			// Returns as soon as the effect appears, or fails after 10 seconds.
			run.Until(() => FinishEffect() != null, 10f);
		}

		[Fact]
		public void TheTasksPanelCountsDownEachTaskAndShowsASolvedOneWithItsSound()
		{
			using var run = GameTests.PlayLevel();
			string screen = run.Play("show");
			// The number in brackets is how much of the task is still needed: after one of the two
			// trees it reads (1).
			Assert.Contains("text GUI/TasksPanel/Task1/Text: Clear fallen trees (2)", screen);
			Assert.Contains("text GUI/TasksPanel/Task2/Text: Build a worker's house (1)", screen);
			Assert.Contains("text GUI/TasksPanel/Task3/Text: Gather food (3)", screen);

			// Gathered: the food pile's 3 food solve the task.
			run.Play("click #5");
			run.Until(() => Player.I.ResourcesHave.food == 3, 6f);
			// A solved task gets its task_solved sprite, the completed sound and its EndEffect
			// particles at once; its row goes after about 1.5 seconds.
			Assert.Equal("task_solved", GameTests.Obj("Task3").GetComponentInChildren<tk2dSprite>().CurrentSprite.name);
			Assert.True(GameTests.SoundPlaying(AudioClipId.sound_task_completed));
			Assert.True(GameTests.Obj("Task3").transform.Find("EndEffect").GetComponent<ParticleSystem>().isPlaying);
			screen = run.Play("wait 1.5", "show");
			Assert.DoesNotContain("Task3", screen);

			// Removed: one fallen tree of two.
			run.Play("click #2");
			// Slot 0 of taskHaveAmount follows Task1, the trees, and slot 1 follows Task2, the
			// house.
			run.Until(() => TaskManager.I.taskHaveAmount[0] == 1, 6f);
			Assert.Contains("text GUI/TasksPanel/Task1/Text: Clear fallen trees (1)", run.Play("show"));

			// Built: the house, with the wood of that tree.
			run.Until(() => Player.I.ResourcesHave.wood == 5, 3f);
			run.Play("click #6");
			run.Until(() => TaskManager.I.taskHaveAmount[1] == 1, 8f);
			Assert.Equal("task_solved", GameTests.Obj("Task2").GetComponentInChildren<tk2dSprite>().CurrentSprite.name);
			// Only the solved house row is dropped; the half-done tree task keeps its (1).
			Assert.Contains("text GUI/TasksPanel/Task1/Text: Clear fallen trees (1)", run.Play("wait 1.5", "show"));
		}

		[Fact]
		public void TheTimerRunsOnlyWithGameTimeAndEachEndConditionTimeTakesAStar()
		{
			// Level 14's end condition: 90, 130 and 190 seconds.
			using var run = GameTests.OpenLevel(14);
			// The array is listed from the first star to go: endCodtitionAmount03 is the shortest
			// time.
			Assert.Equal(new[] { 90, 130, 190 }, new[] { TaskManager.I.endCodtitionAmount03, TaskManager.I.endCodtitionAmount02, TaskManager.I.endCodtitionAmount01 });
			// Shorter times keep the test short.
			TaskManager.I.endCodtitionAmount03 = 20;
			TaskManager.I.endCodtitionAmount02 = 30;
			TaskManager.I.endCodtitionAmount01 = 40;
			// The timer stays at 0 while the first panel is up and after the first OK; only the
			// second OK starts it.
			run.Play("wait 1");
			Assert.Equal(0f, LevelTime());
			run.Play("click ButtonOk", "wait 1.5");
			Assert.Equal(0f, LevelTime());

			string screen = run.Play("click ButtonOk", "wait 2", "show");
			// Two seconds of waiting, with some slack for frame timing.
			Assert.InRange(LevelTime(), 1.6f, 2.2f);
			Assert.Contains("progress TimeProgress: 95", screen);
			Assert.Contains("text GUI/TimerPanel/Star1/Label: *", screen);
			Assert.Equal(3, Player.I.currStarsAmount);

			float time = LevelTime();
			run.Play("click ButtonPause", "wait 3");
			// While paused the timer is unchanged after 3 seconds of waiting; it runs again after
			// Continue.
			Assert.Equal(time, LevelTime());
			run.Play("click ButtonContinue", "wait 1");
			Assert.True(LevelTime() > time);

			// Five seconds before, the star shakes; at the time it hides with its effect.
			run.Until(() => GameTests.Obj("Star1").GetComponent<Animation>().isPlaying, 30f);
			// With the first time set to 20, the shake begins 5 seconds earlier, at 15.
			Assert.InRange(LevelTime(), 15f, 15.5f);
			// At 20 seconds Star1 hides with its HideEffect particles and the player drops from 3
			// stars to 2.
			run.Until(() => !GameTests.Obj("Star1").activeSelf, 6f);
			Assert.True(GameTests.Obj("HideEffect").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(2, Player.I.currStarsAmount);
			screen = run.Play("show");
			Assert.DoesNotContain("TimerPanel/Star1/Label", screen);
			Assert.Contains("text GUI/TimerPanel/Star2/Label: *", screen);

			// About 10 seconds later the timer is near 30, Star2's time, and the player is down to
			// 1 star. After 11 more it is past 40: no star is left and the TimeProgress bar is
			// hidden too.
			run.Play("wait 10");
			Assert.False(GameTests.Obj("Star2").activeSelf);
			Assert.Equal(1, Player.I.currStarsAmount);
			run.Play("wait 11");
			Assert.False(GameTests.Obj("Star3").activeSelf);
			Assert.Equal(0, Player.I.currStarsAmount);
			Assert.False(GameTests.Obj("TimeProgress").activeSelf);
		}

		[Fact]
		public void InRelaxModeTheTimerPanelIsHidden()
		{
			using var run = GameTests.NewPlayer();
			// Relax mode is chosen through the settings and mode windows before the level is
			// loaded.
			run.Play("click ButtonSettings", "wait 1", "click ButtonMode", "wait 1", "click ToggleRelax", "click ButtonOk", "wait 1");
			Assert.Equal(GameMode.Relax, Player.I.CurrentMode);
			Player.I.CurrentLevel = 1;
			// The level is loaded straight into the Game_temp scene with CurrentLevel set, without
			// the map.
			Application.LoadLevel("Game_temp");
			string screen = run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 1", "show");
			Assert.DoesNotContain("TimerPanel", screen);
			Assert.Contains("text GUI/TasksPanel/Task1/Text: Clear fallen trees (2)", screen);
		}

		[Fact]
		public void FinishingPlaysTheEffectThenShowsTheStarsAndTrophiesAndKeepsTheBest()
		{
			using var run = GameTests.PlayLevel();
			FinishLevel1(run);
			Assert.True(FinishEffect().IsPlaying);
			// During the effect, game time stands still at scale 0 and UIBlocker holds back input.
			// Stars and the unlock of level 2 are already saved, before any window is shown.
			Assert.Equal(0f, AppTimer.I.gameTimeScale);
			Assert.True(GameTests.Obj("UIBlocker").activeSelf);
			Assert.Equal(3, Player.I.levelStars[0]);
			Assert.Equal(2, Player.I.MaxAvailableLevel);
			Assert.Contains("windows: \n", run.Play("show"));

			run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 6f);
			string screen = run.Play("wait 1.5", "show");
			Assert.Contains("windows: FinishPanel", screen);
			for (int i = 1; i <= 3; i++)
			{
				Assert.Contains("text GUI/Windows/FinishPanel/Star" + i + "/Label: *", screen);
			}
			// Three stars show the ButtonsExpert set; the two-star replay below shows
			// ButtonsNormal instead.
			Assert.True(GameTests.Obj("ButtonsExpert").activeSelf);
			Assert.False(GameTests.Obj("ButtonsNormal").activeSelf);
			// Removing obstacles earned the Sinker trophy in this level.
			Assert.True(GameTests.Obj("Trophy1").activeSelf);
			Assert.False(GameTests.Obj("Trophy2").activeSelf);

			// Restart replays the level; finished past its first end-condition time, it earns two stars and the best, three, stays.
			screen = run.Play("click ButtonRestart", "wait 3", "show");
			Assert.Contains("windows: StartPanel", screen);
			Assert.Equal(1, Player.I.CurrentLevel);
			// The first star goes sooner, to keep the test short.
			TaskManager.I.endCodtitionAmount03 = 10;
			// FinishLevel1 alone waits 16 seconds, past the first time of 10, so the replay ends
			// with two stars.
			run.Play("click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			FinishLevel1(run);
			run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 6f);
			screen = run.Play("wait 1.5", "show");
			Assert.Contains("text GUI/Windows/FinishPanel/Star2/Label: *", screen);
			Assert.DoesNotContain("FinishPanel/Star3", screen);
			Assert.True(GameTests.Obj("ButtonsNormal").activeSelf);
			// levelStars keeps the best result, 3, over the replay's 2.
			Assert.Equal(3, Player.I.levelStars[0]);
			Assert.Equal(2, Player.I.MaxAvailableLevel);
		}

		[Fact]
		public void ContinueGoesToTheComicsAfterTheirLevelsOnceElseToTheMapWithTheNextLevelCurrent()
		{
			using var run = GameTests.OpenLevel(3);
			// Loads the given level, forces a win with Edt_ForceWin, presses Continue and returns
			// the scene that loaded. Each comic shows only once: a second win of level 12 or 50
			// goes to a map instead. After level 50, Continue leads to MetaMapCE.
			string Continue(int level)
			{
				Player.I.CurrentLevel = level;
				Application.LoadLevel("Game_temp");
				run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
				TaskManager.I.Edt_ForceWin();
				run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 8f);
				run.Play("click ButtonContinue", "wait 3");
				return Application.loadedLevelName;
			}

			Assert.Equal("MetaMap", Continue(3));
			Assert.Equal(4, Player.I.CurrentLevel);
			Assert.Equal("Comics_upd02", Continue(12));
			Assert.Equal("MetaMap", Continue(12));
			Assert.Equal(13, Player.I.CurrentLevel);
			Assert.Equal("Comics_upd03", Continue(22));
			Assert.Equal("Comics_upd04", Continue(37));
			Assert.Equal("Comics_upd05", Continue(49));
			Assert.Equal("Comics_upd06", Continue(50));
			Assert.Equal("MetaMapCE", Continue(50));
			Assert.Equal("MetaMapCE", Continue(51));
			Assert.Equal(52, Player.I.CurrentLevel);
			Assert.Equal("Comics_upd07", Continue(60));
			// One flag per comic. The first stays 0 because this run starts inside a level and
			// never shows that comic, and every later one has been shown.
			Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, Player.I.comicsShowed);
		}

		[Fact]
		public void BackOnTheMapTheLevelShowsItsStarsAndTheNextIsOpenAlsoAfterARestartOfTheProgram()
		{
			// As a new player: the comics, the map, level 1 played to its end.
			using var run = GameTests.NewPlayer();
			// The four Next clicks page through the opening comic before the map.
			run.Play("click ButtonPlay", "wait 4");
			run.Play("click ButtonNext", "wait 1.2", "click ButtonNext", "wait 1.2", "click ButtonNext", "wait 1.2", "click ButtonNext", "wait 4");
			run.Play("click ButtonPlay", "wait 4", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			FinishLevel1(run);
			run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 6f);
			string screen = run.Play("wait 1.5", "click ButtonContinue", "wait 3", "show");
			Assert.Contains("== scene MetaMap", screen);
			// Each button's sprite in brackets marks its state, so the finished level, the next
			// one and level 3 each show a different sprite.
			Assert.Contains("Level1 [spot_5]", screen);
			Assert.Contains("Level2 [spot_2]", screen);
			Assert.Contains("Level3 [spot_1]", screen);
			Assert.Equal(2, Player.I.CurrentLevel);

			// After Restart the same sprites and the flag on level 2 show that the progress was
			// stored.
			run.Restart();
			screen = run.Play("wait 4", "click ButtonPlay", "wait 3", "show");
			Assert.Contains("== scene MetaMap", screen);
			Assert.Contains("Level1 [spot_5]", screen);
			Assert.Contains("Level2 [spot_2]", screen);
			Assert.Contains("Level3 [spot_1]", screen);
			// The current level's flag stands on level 2.
			var flag = UnityEngine.Object.FindObjectsOfType<MapLevelButton>().Single(b => b.levelNum == 2).flag;
			Assert.True(flag.activeSelf);
		}
	}
}
