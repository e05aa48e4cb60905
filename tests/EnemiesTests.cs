using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Gremlins and chests of the levels, played from a new profile.
	public class EnemiesTests
	{
		static Gremlin TheGremlin()
		{
			return UnityEngine.Object.FindObjectOfType<Gremlin>();
		}

		static Chest TheChest()
		{
			return UnityEngine.Object.FindObjectOfType<Chest>();
		}

		static bool Playing(string clip)
		{
			// True only while some AudioSource is playing a clip of that name.
			return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
		}

		[Fact]
		public void AGremlinComesOnceItsStoneIsGoneRunsByTheMillTakesItsFoodAndLeavesWithIt()
		{
			using var run = GameTests.PlayLevel(50);
			int left = 0;
			EnemyManager.I.gremlinWasDestroied_event += () => left++;

			// Its delay is 5 s, but stone #6 is still there.
			Assert.DoesNotContain("object #20 ", run.Play("wait 6", "show"));

			// Its delay runs from the stone's removal.
			run.Play("click #6");
			// The stone's object must be gone within 5 s of the click before the gremlin's delay
			// is timed.
			run.Until(() => GameTests.Level(6) == null, 5f);
			// 4.5 s after the stone is gone, under the 5 s delay, there is no gremlin yet. It must
			// come within the next second.
			run.Play("wait 4.5");
			Assert.Null(TheGremlin());
			run.Until(() => TheGremlin() != null, 1f);
			var gremlin = TheGremlin();
			Assert.Contains("object #20 kObject_Enemy_Gremlin sprite kobject_enemy_gremlin state Act_None", run.Play("show"));
			Assert.Equal(new Vector2(360f, -40f), (Vector2)gremlin.transform.position);

			// The mill's food lies on its way; it picks it up and carries it.
			var food = ObjectsManager.I.objectsList.Single(o => o != null && (o as Obstacle)?.creator == ObjectType.Obj_Mill01);
			run.Until(() => gremlin.IsHaveResource && !food.gameObject.activeSelf, 6f);
			// Picked-up food is parented to the gremlin and hidden, and the gremlin's icon shows
			// it instead.
			Assert.Equal(gremlin.transform, food.transform.parent);
			Assert.True(gremlin.m_ResourceIcon.gameObject.activeSelf);
			Assert.Equal("res_food", gremlin.m_ResourceIcon.CurrentSprite.name);

			// On to the path's end (point 7), back to its spawn, then it leaves with the food.
			run.Until(() => Mathf.Approximately(gremlin.transform.position.x, -180f), 3f);
			// It may leave before reaching x = 360, so null also ends the wait.
			run.Until(() => gremlin == null || Mathf.Approximately(gremlin.transform.position.x, 360f), 4f);
			run.Until(() => gremlin == null, 4f);
			// Uses == rather than Assert.Null, since a destroyed Unity object is not a null
			// reference. The food was destroyed with the gremlin.
			Assert.True(food == null);
			Assert.Equal(1, left);
			Assert.Equal(3, Player.I.ResourcesHave.food);
			// Leaving with food does not count for the gremlin trophy.
			Assert.Equal(0, Player.I.achievements[(int)AchievementType.MusicLover]);
		}

		[Fact]
		public void ClickingAGremlinSendsAFiremanWhoScaresItOffAndItsStoneDropsToThePlayer()
		{
			using var run = GameTests.PlayLevel(52);
			int left = 0;
			EnemyManager.I.gremlinWasDestroied_event += () => left++;
			// Waits until it holds its stone and has finished the PickUp animation.
			run.Until(() => TheGremlin() != null && TheGremlin().IsHaveResource && !TheGremlin().animator.CurrentState.Equals("PickUp"), 25f);
			var gremlin = TheGremlin();
			Assert.Equal(0, Player.I.ResourcesHave.stone);

			// The config's cost is one fireman: the fireman house's one goes.
			string screen = run.Play("click #20", "show");
			Assert.Contains("object #20 kObject_Enemy_Gremlin sprite kobject_enemy_gremlin state Act_Obj_Demolish", screen);
			// Single: the level must have exactly one fireman.
			var fireman = ObjectsManager.I.firemans.Single();
			Assert.True(fireman.gameObject.activeSelf);
			Assert.Equal("Idle", gremlin.animator.CurrentState);
			Vector3 stopped = gremlin.transform.position;

			// The fireman reaches it and plays "hit"; it drops the stone to the player and runs back to its spawn.
			run.Until(() => fireman.animator.CurrentState == "hit", 3f);
			// It stands still while the fireman comes.
			Assert.Equal(stopped, gremlin.transform.position);
			run.Until(() => gremlin.animator.CurrentState == "ReturnToSpawn", 3f);
			// The 3 stone it carried go to the player, who had 0.
			Assert.Equal(3, Player.I.ResourcesHave.stone);
			Assert.False(gremlin.IsHaveResource);
			Assert.False(gremlin.uiItem.gameObject.activeSelf);

			// Once it is gone, the scare counts for the gremlin trophy, which the game's popup shows.
			Assert.Equal(0, Player.I.achievements[(int)AchievementType.MusicLover]);
			// Polls the screen until the popup shows the trophy. The count is checked as 1 only
			// after that.
			run.Until(() => run.Play("show").Contains("trophy GUI/GameAchievementPanel/Trophy: music_lover\n"), 6f);
			Assert.Equal(1, Player.I.achievements[(int)AchievementType.MusicLover]);
			// The fireman goes home only after the gremlin is gone.
			run.Until(() => gremlin == null && !fireman.gameObject.activeSelf, 6f);
			Assert.Equal(1, left);
			Assert.True(fireman.isAtHome);
		}

		[Fact]
		public void WithoutAFiremanAGremlinClickShowsTheNotEnoughPanel()
		{
			using var run = GameTests.PlayLevel(53);
			run.Until(() => TheGremlin() != null, 11f);
			string screen = run.Play("click #20", "show");
			// The panel asks for the 1 fireman the config charges.
			Assert.Contains("text GUI/ActionPanels/NoResourcesPanel1/Value1: 1", screen);
			Assert.Contains("object #20 kObject_Enemy_Gremlin sprite kobject_enemy_gremlin state Act_None", screen);
			// Without a fireman the gremlin is not stopped.
			Assert.NotEqual("Idle", TheGremlin().animator.CurrentState);
		}

		[Fact]
		public void AChestRunsLaughsBlinksOnEachClickAndTheThirdClickKillsItForThreeToSixOfEachResource()
		{
			using var run = GameTests.PlayLevel(51);
			int died = 0;
			EnemyManager.I.chestDestoyed += () => died++;
			run.Until(() => TheChest() != null, 5f);
			var chest = TheChest();
			Assert.True(Playing("sound_chest_laugh"));

			// After its 2 s at its spawn it runs its loop.
			run.Play("wait 3");
			Assert.True(Playing("chest_voice"));
			Assert.Equal("Run", chest.animator.CurrentState);
			Assert.NotEqual(new Vector2(-180f, -40f), (Vector2)chest.transform.position);

			var before = new ResourcesAmount(Player.I.ResourcesHave);
			run.Play("click #20");
			Assert.Equal("Blink", chest.animator.CurrentState);
			Assert.True(Playing("sound_chest_click"));
			// 1.2 s lets the click sound end, so the sound seen after the next click is a new one.
			run.Play("wait 1.2");
			Assert.False(Playing("sound_chest_click"));
			run.Play("click #20");
			Assert.Equal("Blink", chest.animator.CurrentState);
			Assert.True(Playing("sound_chest_click"));
			// Two clicks give nothing yet.
			Assert.Equal(before.food, Player.I.ResourcesHave.food);

			run.Play("click #20");
			Assert.Equal("Dead", chest.animator.CurrentState);
			// 0.2 s after its death the chest is destroyed.
			run.Play("wait 0.2");
			Assert.True(chest == null);
			Assert.True(Playing("sound_chest_die"));
			Assert.Equal(1, died);
			var have = Player.I.ResourcesHave;
			foreach (var type in new[] { ResourceType.Res_Food, ResourceType.Res_Wood, ResourceType.Res_Stone, ResourceType.Res_Gem })
			{
				Assert.InRange(have[type] - before[type], 3, 6);
			}
		}
	}
}
