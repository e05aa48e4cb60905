using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Everyday play: production, upgrades, the hall, farms, the pause panel, the hints and the game music.
	public class ProductionTests
	{
		static BaseObject[] Products(ObjectType type)
		{
			// Piles placed by the level have no creator; this keeps only what buildings produced.
			return ObjectsManager.I.objectsList.Where(o => o.ObjectType == type && o is Obstacle && (o as Obstacle).creator != ObjectType.Obj_None).ToArray();
		}

		static tk2dSprite UpgradeIcon(int id)
		{
			return GameTests.Level(id).transform.Find("UpgradeIcon").GetComponent<tk2dSprite>();
		}

		// The ids of the objects whose highlight shows now.
		static int[] Highlighted()
		{
			// The highlight counts only while it can be seen (alpha above 0); the id is the parent
			// object's.
			return Engine.AllObjects.Where(g => g.name == "highlightElement" && g.GetComponent<tk2dSprite>().color.a > 0f)
				.Select(g => g.transform.parent.GetComponent<BaseObject>().ObjectID).OrderBy(id => id).ToArray();
		}

		static string Music()
		{
			// The first source plays the music.
			var source = AudioManager.I.GetComponents<AudioSource>()[0];
			return source.isPlaying ? source.clip.name : "none";
		}

		[Fact]
		public void ProductionBuildingsProduceAfterTheirConfigTimeAndTheNextOnlyOnceTheItemIsTaken()
		{
			using var run = GameTests.PlayLevel(4);
			var mill = (ProductionBuilding)GameTests.Level(2);

			// The mill's wheel turns while it works; after the config's 10 seconds the food flies out.
			run.Play("wait 5");
			Assert.True(mill.workAnim.cycleParts[0].isPlaying);
			GameObject fly = null;
			// Up to 60 steps of 0.1 seconds, 6 seconds after the first 5, which covers the 10
			// seconds of production.
			for (int i = 0; i < 60 && fly == null; i++)
			{
				run.Play("wait 0.1");
				fly = Engine.AllObjects.FirstOrDefault(g => g.name == "EffectItemFly(Clone)" && g.GetComponent<EffectItemFly>().obstacle.ObjectType == ObjectType.Res_Food);
			}
			Assert.NotNull(fly);
			// While the item is in flight the mill does not hold it yet.
			Assert.Null(mill.product);
			Assert.Equal("res_food", fly.GetComponent<EffectItemFly>().obstacle.spriteObject.CurrentSprite.name);

			// It lands by the mill as a food item made by the mill; the sawmill and quarry made theirs too, the mine takes 12 seconds.
			string screen = run.Play("wait 2.2", "show");
			var food = Products(ObjectType.Res_Food).Single();
			Assert.Same(food, mill.product);
			Assert.Equal(ObjectType.Obj_Mill01, (food as Obstacle).creator);
			Assert.Equal(new Vector2(fly.transform.position.x, fly.transform.position.y), new Vector2(food.transform.position.x, food.transform.position.y));
			// It lands within 100 units of the mill.
			Assert.True(Vector3.Distance(food.transform.position, mill.transform.position) < 100f);
			Assert.Contains("object #" + food.ObjectID + " Res_Food sprite res_food state Act_None", screen);
			Assert.Equal(ObjectType.Obj_Sawmill01, (Products(ObjectType.Res_Wood).Single() as Obstacle).creator);
			Assert.Equal(ObjectType.Obj_Quarry01, (Products(ObjectType.Res_Stone).Single() as Obstacle).creator);

			// Nothing more while it lies there.
			run.Play("wait 11");
			Assert.Equal(ObjectType.Obj_Mine01, (Products(ObjectType.Res_Gem).Single() as Obstacle).creator);
			Assert.Single(Products(ObjectType.Res_Food));
			Assert.False(mill.workAnim.cycleParts[0].isPlaying);

			// A worker fetches it and brings the mill's reward home; then the mill works again.
			screen = run.Play("click #" + food.ObjectID, "wait 0.1", "show");
			Assert.Contains("object #" + food.ObjectID + " Res_Food sprite res_food state Act_Res_Take", screen);
			screen = run.Play("wait 5", "show");
			// The mill's food brings 3 home.
			Assert.Contains("resources: food 3 wood 0 ", screen);
			Assert.Empty(Products(ObjectType.Res_Food));
			Assert.True(mill.workAnim.cycleParts[0].isPlaying);
			// A new cycle of 10 seconds gives one new item.
			run.Play("wait 10");
			Assert.Single(Products(ObjectType.Res_Food));
		}

		[Fact]
		public void UpgradesTheLevelAllowsRaiseTheMillWithItsProductAndTheHouseWithMoreWorkers()
		{
			using var run = GameTests.PlayLevel(5);
			var mill = (ProductionBuilding)GameTests.Level(2);
			// One 10-second cycle plus a second, so the product is ready.
			run.Play("wait 11");
			var food = mill.product;
			Assert.NotNull(food);

			// Wood 5 and stone 2 and a worker's time make it a mill of level 2 that keeps the food.
			string screen = run.Play("click #2", "wait 0.1", "show");
			Assert.Contains("object #2 Obj_Mill01 sprite obj_mill01 state Act_Obj_Upgrade level 1", screen);
			// Level 5 starts with wood 8 and stone 2: 8 - 5 = 3 wood and 2 - 2 = 0 stone.
			Assert.Contains("resources: food 0 wood 3 stone 0 ", screen);
			screen = run.Play("wait 6", "show");
			Assert.Contains("object #2 Obj_Mill02 sprite obj_mill02 state Act_None level 2", screen);
			Assert.Contains("task build_mill02 1/", screen);
			var mill2 = (ProductionBuilding)GameTests.Level(2);
			Assert.Same(food, mill2.product);
			// The product moves under the new mill.
			Assert.Same(mill2.transform, food.transform.parent);

			// With the stone and wood piles gathered, the house becomes a house of level 2 with two workers.
			run.Play("click #6", "click #8", "wait 10");
			screen = run.Play("click #1", "wait 7", "show");
			Assert.Contains("object #1 Obj_House02 sprite obj_house02 state Act_None level 2", screen);
			Assert.Contains("worker 2 ", screen);
			Assert.Contains("task build_worker_house02 1/", screen);
			var house = ObjectsManager.I.housesList.Single();
			Assert.Equal(2, house.workers.Count);
			// Both workers are at home and free.
			Assert.Equal(2, house.freeWorkersCount);
		}

		[Fact]
		public void WhereTheLevelAllowsNoNextLevelNoUpgradeIsOfferedAndTheInfoTellsWhatItGives()
		{
			using var run = GameTests.PlayLevel(5);
			// With the quarry at the highest level this level allows, nothing is offered.
			Assert.Equal(ActionType.Act_None, GameLogicManager.I.GetAvailableAction(GameTests.Level(4), false));
			Assert.False(UpgradeIcon(4).gameObject.activeSelf);

			string screen = run.Play("hover #4", "wait 0.6", "show", "unhover #4");
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/Title: Quarry", screen);
			Assert.Contains("text GUI/InfoPanels/InfoPanel1/GiveGroup/GiveValue: 3", screen);
			// With no upgrade there is nothing to pay, so no need rows show.
			Assert.DoesNotContain("NeedValue", screen);

			// A click offers the humorist's speed-up instead, and the level has no humorist.
			screen = run.Play("click #4", "wait 0.1", "show");
			Assert.Contains("object #4 Obj_Quarry01 sprite obj_quarry01 state Act_None level 1", screen);
			Assert.Equal("ico_head_humorist", GameTests.Obj("NoResourcesPanel1").GetComponent<NoResourcesPanel>().icon[0].iconSprite.CurrentSprite.name);
			// The click spends nothing; wood 8 and stone 2 are what level 5 starts with.
			Assert.Contains("resources: food 0 wood 8 stone 2 ", screen);
		}

		[Fact]
		public void TheHallTradesItsFromResourcesForItsToResources()
		{
			using var run = GameTests.PlayLevel(11);
			string screen = run.Play("hover #8", "wait 0.6", "show", "unhover #8");
			Assert.Contains("text Level/ObjectsManager/Hall(Clone)/TradePanel/Title: Market", screen);
			// 3 stone give 1 gem.
			Assert.Contains("text Level/ObjectsManager/Hall(Clone)/TradePanel/From: 3", screen);
			Assert.Contains("text Level/ObjectsManager/Hall(Clone)/TradePanel/To: 1", screen);
			var hall = (Hall)GameTests.Level(8);
			Assert.Equal("resurses_stone_1", hall.icon_from.iconSprite.CurrentSprite.name);
			Assert.Equal("resurses_cristall_1", hall.icon_to.iconSprite.CurrentSprite.name);
			Assert.Equal(hall.enoughColor, hall.lbl_from.color);
			Assert.False(hall.tradePanel.activeSelf);

			// A worker takes the 3 stone away and comes back with a gem.
			screen = run.Play("click #8", "wait 0.1", "show");
			// The 3 stone are taken at the click, leaving 1.
			Assert.Contains("resources: food 0 wood 3 stone 1 gem 0 ", screen);
			// The hall stays busy while the worker is away.
			Assert.Equal(ActionType.Act_Res_Take, hall.currentAction_passive);
			// Only the worker sent out is away from home.
			var worker = (Worker)ObjectsManager.I.housesList.SelectMany(h => h.workers).Single(w => !w.isAtHome);
			run.Play("wait 3");
			Assert.Equal("res_gem", worker.ico_res.CurrentSprite.name);
			screen = run.Play("wait 3", "show");
			Assert.True(worker.isAtHome);
			Assert.Contains("resources: food 0 wood 3 stone 1 gem 1 ", screen);
			Assert.Equal(ActionType.Act_None, hall.currentAction_passive);

			// Too little stone: the not-enough panel shows the 2 missing, and the trade panel the amount in red.
			screen = run.Play("click #8", "show");
			// 3 stone needed and 1 held: 2 missing.
			Assert.Contains("text GUI/ActionPanels/NoResourcesPanel1/Value1: 2", screen);
			Assert.Equal("resurses_stone_1", GameTests.Obj("NoResourcesPanel1").GetComponent<NoResourcesPanel>().icon[0].iconSprite.CurrentSprite.name);
			Assert.Equal(ActionType.Act_None, hall.currentAction_passive);
			run.Play("wait 2.1", "hover #8", "wait 0.6");
			Assert.True(hall.tradePanel.activeSelf);
			Assert.Equal(hall.notEnoughColor, hall.lbl_from.color);
		}

		[Fact]
		public void ADestroyedFarmIsRestoredThenGrowsIsHarvestedAndGrowsAgain()
		{
			using var run = GameTests.PlayLevel(6);
			var farm = (Farm)GameTests.Level(2);
			Assert.True(farm.isDestroyed);
			// 9 seconds do not change a destroyed farm; only a worker restores it.
			string screen = run.Play("wait 9", "show");
			Assert.Contains("object #2 Obj_Farm01 sprite farm_destroyed state Act_None level 1", screen);

			// A worker restores it for 3 wood.
			screen = run.Play("click #2", "wait 0.1", "show");
			Assert.Contains("object #2 Obj_Farm01 sprite farm_destroyed state Act_Obj_Upgrade level 1", screen);
			// Restoring takes the 3 wood, leaving 0.
			Assert.Contains("resources: food 2 wood 0 ", screen);
			screen = run.Play("wait 5", "show");
			Assert.Contains("object #2 Obj_Farm01 sprite farm_norn state Act_None level 1", screen);
			Assert.Contains("task restore_farm 1/", screen);
			Assert.False(farm.isDestroyed);

			// It grows for the config's 8 seconds, then a worker harvests its 2 food.
			run.Play("wait 7");
			Assert.False(farm.productionCompleted);
			run.Play("wait 1.5");
			Assert.True(farm.productionCompleted);
			Assert.NotEqual("farm_norn", farm.spriteObject.CurrentSprite.name);
			screen = run.Play("click #2", "wait 0.1", "show");
			Assert.Contains("state Act_Obj_Work", screen);
			screen = run.Play("wait 5", "show");
			// 2 food held plus the 2 harvested make 4.
			Assert.Contains("resources: food 4 wood 0 ", screen);
			Assert.Contains("object #2 Obj_Farm01 sprite farm_norn state Act_None level 1", screen);
			Assert.False(farm.productionCompleted);
		}

		[Fact]
		public void ThePauseStopsTheGameAndItsButtonsConfirmOrReturnToIt()
		{
			using var run = GameTests.PlayLevel(4);
			var mill = (ProductionBuilding)GameTests.Level(2);
			// 12 seconds are more than the mill's 10, but game time does not run during the pause.
			string screen = run.Play("click ButtonPause", "wait 12", "show");
			Assert.Contains("windows: PausePanel", screen);
			Assert.Equal(0f, AppTimer.I.gameTimeScale);
			Assert.Null(mill.product);

			screen = run.Play("click ButtonContinue", "wait 1", "show");
			Assert.Contains("windows: \n", screen);
			Assert.Equal(1f, AppTimer.I.gameTimeScale);

			// No goes back to the pause for restart, map and menu alike.
			foreach (var button in new[] { "ButtonRestart", "ButtonMap", "ButtonMenu" })
			{
				screen = run.Play("click ButtonPause", "wait 1", "click " + button, "wait 1", "show");
				Assert.Contains("windows: ConfirmPanel", screen);
				screen = run.Play("click ButtonNo", "wait 1", "show");
				Assert.Contains("windows: PausePanel", screen);
				run.Play("click ButtonContinue", "wait 1");
			}

			// The guide and the settings return to the pause.
			screen = run.Play("click ButtonPause", "wait 1", "click ButtonGuide", "wait 1", "show");
			Assert.Contains("windows: GuidePanel", screen);
			Assert.Contains("text GUI/Windows/GuidePanel/LevelNumber: Level 4", screen);
			Assert.Contains("text GUI/Windows/GuidePanel/Food: 0", screen);
			screen = run.Play("click ButtonOk", "wait 1", "click ButtonSettings", "wait 1", "show");
			Assert.Contains("windows: SettingsPanel", screen);
			Assert.Contains("windows: PausePanel", run.Play("click ButtonOk", "wait 1", "show"));

			// Yes on restart plays the level anew, from its start panel.
			screen = run.Play("click ButtonRestart", "wait 1", "show");
			Assert.Contains("text GUI/Windows/ConfirmPanel/Title: Restart", screen);
			screen = run.Play("click ButtonYes", "wait 3", "show");
			Assert.Contains("windows: StartPanel", screen);
			Assert.Equal("Game_temp", Application.loadedLevelName);
			Assert.Equal(4, Player.I.CurrentLevel);

			// Yes on map goes to the map.
			run.Play("click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");
			screen = run.Play("click ButtonPause", "wait 1", "click ButtonMap", "wait 1", "show");
			Assert.Contains("text GUI/Windows/ConfirmPanel/Title: Exit to map", screen);
			run.Play("click ButtonYes", "wait 4");
			Assert.Equal("MetaMap", Application.loadedLevelName);
		}

		[Fact]
		public void TheMenuButtonLeavesForTheMainMenuAndTheGameMusicFollowsTheLevel()
		{
			using var run = GameTests.PlayLevel(4);
			Assert.Equal("music_comics", Music());

			string screen = run.Play("click ButtonPause", "wait 1", "click ButtonMenu", "wait 1", "show");
			Assert.Contains("text GUI/Windows/ConfirmPanel/Title: Exit to menu", screen);
			run.Play("click ButtonYes", "wait 4");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal("music_main_menu", Music());

			Player.I.CurrentLevel = 30;
			Application.LoadLevel("Game_temp");
			run.Play("wait 1");
			// Level 30 plays music_03, while level 4 played music_comics.
			Assert.Equal("music_03", Music());
		}

		[Fact]
		public void EveryFifteenSecondsTheObjectsWhoseActionCanBeDoneHighlight()
		{
			using var run = GameTests.PlayLevel(5);
			// Up to 60 steps of 0.25 seconds, so one full 15-second cycle.
			for (int i = 0; i < 60 && Highlighted().Length == 0; i++)
			{
				run.Play("wait 0.25");
			}

			// The house's upgrade, the wood, the piles and the house area can be paid; the sawmill's upgrade cannot, the quarry has none.
			Assert.Equal(new[] { 1, 2, 5, 6, 7, 8 }, Highlighted().Where(id => id < 100));
			// Every object with an id of 100 or more is highlighted too.
			Assert.All(ObjectsManager.I.objectsList.Where(o => o.ObjectID >= 100), o => Assert.Contains(o.ObjectID, Highlighted()));
			// The highlight is gone within 4 seconds.
			run.Play("wait 4");
			Assert.Empty(Highlighted());
		}

		[Fact]
		public void AnUpgradableBuildingShowsTheUpgradeIconAsTheResourcesAllow()
		{
			using var run = GameTests.PlayLevel(5);
			Assert.Equal("building_enough_resources_to_upgrade", UpgradeIcon(1).CurrentSprite.name);
			Assert.Equal("building_enough_resources_to_upgrade", UpgradeIcon(2).CurrentSprite.name);
			// The house and the mill can be paid with what level 5 starts with; the sawmill
			// cannot.
			Assert.Equal("building_not_enough_resources_to_upgrade", UpgradeIcon(3).CurrentSprite.name);

			// The mill's upgrade takes the wood and stone the house would need.
			run.Play("click #2", "wait 0.1");
			// The mill's upgrade leaves wood 3 and stone 0, too little for the house.
			Assert.Equal("building_not_enough_resources_to_upgrade", UpgradeIcon(1).CurrentSprite.name);

			// A mill of level 2 is the highest this level allows.
			run.Play("wait 6");
			Assert.False(UpgradeIcon(2).gameObject.activeSelf);
		}
	}
}
