/*
 * Plays level 1 of the game scene through GameRun's command lines and checks both the text that
 * "show" prints and live engine state. NewPlayer, OpenLevel and PlayLevel each call the one
 * before, so every test starts from a fixed point: a new data folder, Ann's profile, the level
 * loaded, and then the start panels closed. MainMenuTests and MapTests call these internal helpers
 * too. The helpers below the builders read singletons such as Player.I, ObjectsManager.I and
 * AppTimer.I directly. These singletons are shared by every test, which is why the assembly turns
 * off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Level 1 of the game scene, played from a new profile: the start, workers, building and the hints (the queue: ActionsQueueTests).
	public class GameTests
	{
		// A new player named Ann at the main menu.
		internal static GameRun NewPlayer(bool cheats = false)
		{
			// A new GameRun boots on a temporary folder of its own, so no profile exists yet and
			// the menu asks for a name.
			var run = new GameRun(cheats);
			// The first wait lets the NewPlayerPanel come up, as MainMenuTests checks after the
			// same 4 seconds. The last wait lets it close after the name is confirmed.
			run.Play("wait 4", "type Ann", "click ButtonOk", "wait 1");
			return run;
		}

		// Ann's new profile, then the level scene loaded at once (the map's play button goes there through the Loader); the start panel is up.
		internal static GameRun OpenLevel(int level = 1)
		{
			var run = NewPlayer();
			// CurrentLevel is set before the scene loads, because it decides which level the scene
			// builds.
			Player.I.CurrentLevel = level;
			// Loading the scene directly skips the comics, the map and the Loader.
			Application.LoadLevel("Game_temp");
			// Two seconds are enough for the scene to build and show the StartPanel.
			run.Play("wait 2");
			return run;
		}

		// The level with its start panel and start message closed: game time runs.
		internal static GameRun PlayLevel(int level = 1)
		{
			var run = OpenLevel(level);
			// The first ButtonOk closes the StartPanel. After 1.5 seconds the StartMessage is up,
			// and the second ButtonOk closes it. TheStartPanelShowsTheLevel test shows that the
			// time scale is 1 from then on.
			run.Play("click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			return run;
		}

		/// <summary>
		/// Enumerable.First throws if no object has that name. If several objects share the name,
		/// the first one listed is returned.
		/// </summary>
		internal static GameObject Obj(string name)
		{
			return Engine.AllObjects.First(g => g.name == name);
		}

		/// <summary>
		/// The id is the one printed as "#n" in the show output and used by the click and hover
		/// commands.
		/// </summary>
		internal static BaseObject Level(int id)
		{
			return ObjectsManager.I.GetObjectById(id);
		}

		// Whether one of AudioManager's sources plays the sound now.
		internal static bool SoundPlaying(AudioClipId id)
		{
			// Each source's clip is matched by its name against the enum member's name. Sources
			// with no clip are skipped.
			return AudioManager.I.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == id.ToString());
		}

		static Worker TheWorker()
		{
			// Level 1 starts with one house holding one worker ("worker 1" on the start screen).
			// The "as" cast gives null if that entry is not a Worker.
			return ObjectsManager.I.housesList[0].workers[0] as Worker;
		}

		[Fact]
		public void TheStartPanelShowsTheLevelThenTheStartMessageStartsTheTime()
		{
			// As a new player: the comics, the map, its play button.
			using var run = NewPlayer();
			// On a first play, ButtonPlay opens the comics rather than the map.
			run.Play("click ButtonPlay", "wait 4");
			// Each ButtonNext moves one comics panel on. The fourth one leaves for the map, which
			// needs the final 4 seconds to load.
			run.Play("click ButtonNext", "wait 1.2", "click ButtonNext", "wait 1.2", "click ButtonNext", "wait 1.2", "click ButtonNext", "wait 4");
			Assert.Equal("MetaMap", Application.loadedLevelName);
			string screen = run.Play("click ButtonPlay", "wait 4", "show");
			Assert.Contains("== scene Game_temp", screen);
			Assert.Contains("windows: StartPanel", screen);
			Assert.Contains("text GUI/Windows/StartPanel/Title: Level 1", screen);
			Assert.Contains("text GUI/Windows/StartPanel/Task1/Text: Clear fallen trees (2)", screen);
			Assert.Contains("text GUI/Windows/StartPanel/Task2/Text: Build a worker's house (1)", screen);
			Assert.Contains("text GUI/Windows/StartPanel/Task3/Text: Gather food (3)", screen);
			Assert.Equal("sp_world01", Obj("StartPanel").GetComponent<StartPanel>().startPictureSprite.CurrentSprite.name);
			// Game time stays stopped while the start panel is open.
			Assert.Equal(0f, AppTimer.I.gameTimeScale);

			run.Play("click ButtonOk");
			// Closing the start panel starts the slide-in animations of the three HUD panels at
			// once.
			Assert.True(Obj("BottomPanel").GetComponent<Animation>().isPlaying);
			Assert.True(Obj("ResourcesPanel").GetComponent<Animation>().isPlaying);
			Assert.True(Obj("TimerPanel").GetComponent<Animation>().isPlaying);
			screen = run.Play("wait 1.5", "show");
			Assert.Contains("windows: StartMessage", screen);
			Assert.Equal(0f, AppTimer.I.gameTimeScale);

			screen = run.Play("click ButtonOk", "show");
			// A window list that ends right after "windows: " means that no window is open.
			Assert.Contains("windows: \n", screen);
			Assert.Equal(1f, AppTimer.I.gameTimeScale);
			Assert.Contains("resources: food 0 wood 0 stone 0 gem 0 worker 1", screen);
			Assert.Contains("task remove_wood 0/2", screen);
			Assert.Contains("object #1 Obj_House01 sprite obj_house01 state Act_None level 1", screen);
			Assert.Contains("object #2 Obst_Wood01 sprite obst_wood01 state Act_None", screen);
			Assert.Contains("object #5 Res_Food sprite res_food state Act_None", screen);
			Assert.Contains("object #6 Obj_BuildingPlace sprite obj_buildingplace_2_0 state Act_None", screen);
		}

		[Fact]
		public void AWorkerRemovesAWoodObstacleAndBringsTheWoodHome()
		{
			using var run = PlayLevel();
			var worker = TheWorker();
			// 0.3 seconds in, the worker has left the house and is running. The obstacle is
			// already marked as being removed.
			string screen = run.Play("click #2", "wait 0.3", "show");
			Assert.True(worker.gameObject.activeSelf);
			Assert.Equal("Run", worker.animator.CurrentState);
			Assert.Contains("object #2 Obst_Wood01 sprite obst_wood01 state Act_Obst_Remove", screen);

			// It walks 300 units at 500 a second, then works the config's 3 seconds.
			screen = run.Play("wait 0.6", "show");
			// At 0.9 seconds the 0.6-second walk is over and the 3-second work has begun. The work
			// ends at 0.6 + 3 = 3.6 seconds.
			Assert.Equal("Hammer", worker.animator.CurrentState);
			Assert.True(worker.axe.activeSelf);
			Assert.Contains("text WorkPanel(Clone)/Timer: 00:03", screen);
			screen = run.Play("wait 2", "show");
			// At 2.9 seconds the work is not yet done.
			Assert.Contains("object #2 ", screen);

			screen = run.Play("wait 0.9", "show");
			// At 3.8 seconds the obstacle is gone and the task counts it. The wood is only carried
			// in the bag at this point.
			Assert.DoesNotContain("object #2 ", screen);
			Assert.Contains("task remove_wood 1/2", screen);
			Assert.Equal("Run", worker.animator.CurrentState);
			Assert.True(worker.bag.activeSelf);
			// Wood is still 0 because resources count only once the worker is home.
			Assert.Contains("resources: food 0 wood 0 ", screen);

			screen = run.Play("wait 1", "show");
			Assert.False(worker.gameObject.activeSelf);
			Assert.True(worker.isAtHome);
			// The 5 wood arrive with the worker, who is then hidden inside the house.
			Assert.Contains("resources: food 0 wood 5 ", screen);
			Assert.Contains("text GUI/ResourcesPanel/Wood: 5", screen);
		}

		[Fact]
		public void AStoneAndAResourcePileGiveTheirResources()
		{
			using var run = PlayLevel();
			// Six seconds cover the walk to the stone and its work. The stone gives 4 stone.
			string screen = run.Play("click #4", "wait 6", "show");
			Assert.DoesNotContain("object #4 ", screen);
			Assert.Contains("text GUI/ResourcesPanel/Stone: 4", screen);

			screen = run.Play("click #5", "wait 4", "show");
			Assert.DoesNotContain("object #5 ", screen);
			// The food pile gives 3 food, and these 3 count toward the gather_food task.
			Assert.Contains("resources: food 3 wood 0 stone 4 ", screen);
			Assert.Contains("task gather_food 3/", screen);
		}

		[Fact]
		public void BuildingAreasBuildAHouseWithItsWorkerAndAMillThatProduces()
		{
			using var run = PlayLevel();
			// The two obstacles are cleared first, to pay for the building area.
			run.Play("click #2", "click #8", "wait 12");
			string screen = run.Play("click #6", "wait 0.5", "show");
			// The area's cost is paid when the action starts. The not-enough test shows that it is
			// 3 wood, so 10 wood leaves 7.
			Assert.Contains("resources: food 0 wood 7 stone 0 gem 0 worker 1 ", screen);
			Assert.Contains("object #6 Obj_BuildingPlace sprite obj_buildingplace_2_0 state Act_Obj_Build", screen);

			screen = run.Play("wait 5", "show");
			Assert.Contains("object #6 Obj_House01 sprite obj_house01 state Act_None level 1", screen);
			// The new house brings its own worker, so the count goes from 1 to 2.
			Assert.Contains("worker 2 ", screen);
			Assert.Contains("task build_worker_house01 1/", screen);
			Assert.Equal(2, ObjectsManager.I.housesList.Count);
			Assert.Single(ObjectsManager.I.housesList[1].workers);

			screen = run.Play("click #7", "wait 6", "show");
			Assert.Contains("object #7 Obj_Mill01 sprite obj_mill01 state Act_None level 1", screen);
			// Building the mill takes a further 3 wood: 7 - 3 = 4.
			Assert.Contains("resources: food 0 wood 4 ", screen);

			// The mill makes food in the config's 10 seconds; a worker fetches it.
			screen = run.Play("wait 11", "show");
			// The mill's food is the one food object that is not the level's pile #5. Single
			// throws unless exactly one such object exists.
			var food = ObjectsManager.I.objectsList.Single(o => o.ObjectType == ObjectType.Res_Food && o.ObjectID != 5);
			Assert.Equal(ObjectType.Obj_Mill01, (food as Obstacle).creator);
			run.Play("click #" + food.ObjectID, "wait 4");
			// The fetched food adds 3, starting from 0.
			Assert.Equal(3, Player.I.ResourcesHave.food);
		}

		[Fact]
		public void TooFewResourcesShowTheNotEnoughPanelWithTheMissingAmounts()
		{
			using var run = PlayLevel();
			// There is no wait: the refusal shows at once. Value1 is the 3 wood missing from 0.
			string screen = run.Play("click #6", "show");
			Assert.Contains("text GUI/ActionPanels/NoResourcesPanel1/Label: Not enough", screen);
			Assert.Contains("text GUI/ActionPanels/NoResourcesPanel1/Value1: 3", screen);
			var panel = Obj("NoResourcesPanel1").GetComponent<NoResourcesPanel>();
			Assert.Equal("resurses_wood_1", panel.icon[0].iconSprite.CurrentSprite.name);
			// The area stays in Act_None, so no worker is sent.
			Assert.Contains("object #6 Obj_BuildingPlace sprite obj_buildingplace_2_0 state Act_None", screen);

			// It goes after two seconds.
			Assert.DoesNotContain("NoResourcesPanel1", run.Play("wait 2.1", "show"));
		}

		[Fact]
		public void AnObjectWalledOffShowsTheNoWayPanelAndTheObstacleOnTheWayHighlights()
		{
			using var run = PlayLevel();
			var wood = Level(2).transform;
			// #3 lies behind obstacle #2, so no way reaches it and it is not taken.
			string screen = run.Play("click #3", "wait 0.1", "show");
			Assert.Contains("text GUI/ActionPanels/NoWayPanel/Label: No way", screen);
			Assert.Contains("object #3 Res_Wood sprite res_wood state Act_None", screen);
			// Obstacle #2, which stands on the blocked way, grows to draw the eye. #8 is not on
			// that way and keeps its scale.
			Assert.True(wood.localScale.x > 1f);
			Assert.Equal(1f, Level(8).transform.localScale.x);

			run.Play("wait 2");
			// The highlight ends with the panel, two seconds later.
			Assert.Equal(1f, wood.localScale.x);
		}

		[Fact]
		public void EveryLevelHasAPathGraphHousesObstaclesResourcesBuildingAreasAndTasks()
		{
			// All 60 levels are loaded in turn into the same run. The 0.1-second wait lets each
			// scene build its objects before they are checked.
			using var run = OpenLevel();
			for (int level = 1; level <= 60; level++)
			{
				Player.I.CurrentLevel = level;
				Application.LoadLevel("Game_temp");
				run.Play("wait 0.1");
				var objects = ObjectsManager.I.objectsList;
				Assert.True(LevelDataManager.I.LevelData.path_joints.Count > 0);
				// Every object must sit on a path point, or no worker could find a way to it.
				Assert.All(objects, o => Assert.NotNull(o.ObjectPathPoint));
				Assert.NotEmpty(ObjectsManager.I.housesList);
				Assert.Contains(objects, o => o.IsObstacle);
				Assert.Contains(objects, o => o.IsResource);
				Assert.Contains(objects, o => o.IsBuildingPlace);
				// At least one task slot must hold a real task type rather than NONE.
				Assert.Contains(TaskManager.I.taskType, t => t != (int)TaskType.NONE);
			}
		}

		[Fact]
		public void HoveringAnObjectHalfASecondShowsItsNeedAndGive()
		{
			using var run = PlayLevel();
			// After 0.3 seconds of hovering, no info panel is shown yet.
			string screen = run.Play("hover #2", "wait 0.3", "show");
			Assert.DoesNotContain("InfoPanel", screen);

			// At 0.6 seconds in all, the panel for the fallen tree is up.
			screen = run.Play("wait 0.3", "show");
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/Title: Fallen tree", screen);
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/Need: Need:", screen);
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/NeedGroup/NeedValue1: 1", screen);
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/Give: Give:", screen);
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/GiveGroup/GiveValue: 5", screen);
			var panel = Obj("InfoPanel1").GetComponent<InfoPanel>();
			Assert.Equal("ico_head_builder", panel.needIcons[0].iconSprite.CurrentSprite.name);
			Assert.Equal("resurses_wood_1", panel.giveIcons.iconSprite.CurrentSprite.name);

			// Unhovering hides the panel without a wait.
			Assert.DoesNotContain("InfoPanel", run.Play("unhover #2", "show"));
		}
	}
}
