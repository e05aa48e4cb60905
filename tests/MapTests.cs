/*
 * Plays the meta maps, the comics, the Loader and the store from the start of the game.
 * OpenMapWith writes progress into Player.I, saves it and reboots on the same data folder, so the
 * map is built from the saved profile. Marking the first comics as shown makes ButtonPlay go
 * straight to the map; FirstPlayShowsTheComicsThenTheMap shows that it otherwise opens the comics.
 * Level and SpriteOf read the map's level buttons. Most assertions compare the sprite names of
 * those buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// The meta maps, the comics and the store, played from the start.
	public class MapTests
	{
		// Ann's progress set as if she had played, then the game started anew and the map opened.
		static void OpenMapWith(GameRun run, int maxLevel, params int[] stars)
		{
			// This overload boots without cheats.
			OpenMapWith(run, false, maxLevel, stars);
		}

		static void OpenMapWith(GameRun run, bool cheats, int maxLevel, params int[] stars)
		{
			// Stars are indexed from zero, so stars[0] belongs to level 1.
			Player.I.MaxAvailableLevel = maxLevel;
			for (int i = 0; i < stars.Length; i++)
			{
				Player.I.levelStars[i] = stars[i];
			}
			Player.I.comicsShowed[0] = 1;
			// Save must come before Restart, since the new boot reads the profile from the data
			// folder.
			Player.I.Save();
			run.Restart(cheats);
			// After the reboot, the menu's ButtonPlay leads straight to the map, which has 3
			// seconds to load.
			run.Play("wait 4", "click ButtonPlay", "wait 3");
		}

		static MapLevelButton Level(int level)
		{
			// Single throws unless exactly one button carries that level number.
			return Object.FindObjectsOfType<MapLevelButton>().Single(b => b.levelNum == level);
		}

		static string SpriteOf(int level)
		{
			return Level(level).buttonSprite.CurrentSprite.name;
		}

		[Fact]
		public void FirstPlayShowsTheComicsThenTheMap()
		{
			using var run = GameTests.NewPlayer();
			run.Play("click ButtonPlay", "wait 4");
			Assert.Equal("Comics_upd01", Application.loadedLevelName);
			Assert.Equal(1, Player.I.comicsShowed[0]);

			var holder = GameTests.Obj("Panels").transform;
			run.Play("click ButtonNext", "wait 1.5");
			// Each ButtonNext slides the panel holder 1600 to the left: one press puts it at
			// -1600, and three at -4800.
			Assert.Equal(-1600f, holder.localPosition.x);
			run.Play("click ButtonNext", "wait 1.5", "click ButtonNext", "wait 1.5");
			Assert.Equal(-4800f, holder.localPosition.x);
			run.Play("click ButtonNext", "wait 4");
			Assert.Equal("MetaMap", Application.loadedLevelName);

			// Once the comics are seen, ButtonPlay from the menu goes straight back to the map.
			run.Play("click ButtonMenu", "wait 4");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			run.Play("click ButtonPlay", "wait 4");
			Assert.Equal("MetaMap", Application.loadedLevelName);
		}

		[Fact]
		public void TheMapShowsOpenLockedAndPlayedLevels()
		{
			using var run = GameTests.NewPlayer();
			// The player may play up to level 3, with 3 stars on level 1 and 1 on level 2. The map
			// then makes the highest open level current.
			OpenMapWith(run, 3, 3, 1);
			Assert.Equal("MetaMap", Application.loadedLevelName);
			Assert.Equal(3, Player.I.CurrentLevel);
			// As asserted here, three stars show spot_5, one star spot_3, open and unplayed
			// spot_2, and locked spot_1.
			Assert.Equal("spot_5", SpriteOf(1));
			Assert.Equal("spot_3", SpriteOf(2));
			Assert.Equal("spot_2", SpriteOf(3));
			Assert.True(Level(3).flag.activeSelf);
			Assert.True(Level(3).starsGroup.activeSelf);
			Assert.False(Level(1).flag.activeSelf);
			Assert.Equal("spot_1", SpriteOf(4));
			Assert.Equal("spot_1", SpriteOf(50));

			// Level 4 is locked, so clicking it changes neither the current level nor its sprite.
			run.Play("click Level4");
			Assert.Equal(3, Player.I.CurrentLevel);
			Assert.Equal("spot_1", SpriteOf(4));

			// Selecting a played level moves the flag and the selection effect to it and shows its
			// three stars.
			run.Play("click Level1");
			Assert.Equal(1, Player.I.CurrentLevel);
			Assert.True(Level(1).flag.activeSelf);
			Assert.Equal(new[] { true, true, true }, Level(1).stars.Select(s => s.activeSelf));
			Assert.False(Level(3).flag.activeSelf);
			Assert.Equal(Level(1).transform.position, MetaMapManager.Instance.selectEffect.transform.position);
		}

		[Fact]
		public void PlayLoadsTheChosenLevelThroughTheLoader()
		{
			using var run = GameTests.NewPlayer();
			OpenMapWith(run, 2);
			// ButtonPlay first goes to the Loader, which holds Game_temp as the scene to load
			// next.
			run.Play("click Level1", "click ButtonPlay", "wait 1");
			Assert.Equal("Loader", Application.loadedLevelName);
			Assert.Equal("Game_temp", Player.I.NextScene);
			run.Play("wait 3");
			Assert.Equal("Game_temp", Application.loadedLevelName);
			Assert.Equal(1, Player.I.CurrentLevel);
		}

		[Fact]
		public void SettingsDeclinedOnTheMapCloseWithTheOldValues()
		{
			using var run = GameTests.NewPlayer();
			OpenMapWith(run, 1);
			// Declining after a change must not throw, must close the panel and must keep the
			// volume at 80.
			string output = run.Play("click ButtonSettings", "wait 1", "click ButtonSoundLess", "click ButtonDecline", "wait 1", "show");
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("windows: \n", output);
			Assert.Equal(80, Player.I.SoundVolume);
		}

		[Fact]
		public void TheExtraMapOpensPastLevel50()
		{
			using var run = GameTests.NewPlayer();
			OpenMapWith(run, 50);
			// At level 50 the extra map button is disabled, and clicking it leaves the map as it
			// is.
			Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, MetaMapManager.Instance.m_ButtonExtraMap.ButtonState);
			run.Play("click ButtonExtraMap", "wait 2");
			Assert.Equal("MetaMap", Application.loadedLevelName);

			// Finishing level 50 has shown its comics.
			Player.I.comicsShowed[5] = 1;
			// At level 51, with the level-50 comics seen, the extra map opens with levels 51 to
			// 60.
			OpenMapWith(run, 51);
			run.Play("click ButtonExtraMap", "wait 4");
			Assert.Equal("MetaMapCE", Application.loadedLevelName);
			Assert.Equal(Enumerable.Range(51, 10), Object.FindObjectsOfType<MapLevelButton>().Select(b => b.levelNum).OrderBy(n => n));
			// Level 51 is open and unplayed. Level 52 is locked.
			Assert.Equal("spot_2", SpriteOf(51));
			Assert.Equal("spot_1", SpriteOf(52));
			run.Play("click ButtonMap", "wait 4");
			Assert.Equal("MetaMap", Application.loadedLevelName);
		}

		[Fact]
		public void TheExtraMapShowsTheLevel50ComicsFirstWhenTheyWereNotSeen()
		{
			using var run = GameTests.NewPlayer();
			// This time comicsShowed[5] stays 0, so the extra map button plays those comics first
			// and then marks them shown.
			OpenMapWith(run, 51);
			run.Play("click ButtonExtraMap", "wait 4");
			Assert.Equal("Comics_upd06", Application.loadedLevelName);
			Assert.Equal(1, Player.I.comicsShowed[5]);

			// a panel's opening keeps the next button off until it ends
			run.Play("click ButtonNext");
			Assert.True(GameTests.Obj("Panel2").activeSelf);
			// This second press comes while Panel2 is still opening, so it is ignored.
			run.Play("click ButtonNext");
			Assert.False(GameTests.Obj("Panel3").activeSelf);
			// After a second the opening has ended and the press goes through.
			run.Play("wait 1", "click ButtonNext", "wait 1");
			Assert.True(GameTests.Obj("Panel3").activeSelf);
			run.Play("click ButtonNext", "wait 4");
			Assert.Equal("MetaMapCE", Application.loadedLevelName);
		}

		[Fact]
		public void TheLaterComicsGoOnToTheGame()
		{
			using var run = GameTests.NewPlayer();
			// Loading the Loader with NextScene set reaches a comics scene without playing the
			// levels before it.
			Player.I.MaxAvailableLevel = 13;
			Player.I.CurrentLevel = 13;
			Player.I.NextScene = "Comics_upd02";
			Application.LoadLevel("Loader");
			run.Play("wait 4");
			Assert.Equal("Comics_upd02", Application.loadedLevelName);
			// At the end of these comics the game goes to the Loader, which then leads to the
			// level.
			run.Play("click ButtonNext", "wait 1.5", "click ButtonNext", "wait 1.5", "click ButtonNext", "wait 1");
			Assert.Equal("Loader", Application.loadedLevelName);
			Assert.Equal("Game_temp", Player.I.NextScene);
		}

		[Fact]
		public void TheLastComicsLeadToTheExtraMap()
		{
			using var run = GameTests.NewPlayer();
			Player.I.MaxAvailableLevel = 60;
			Player.I.CurrentLevel = 60;
			Player.I.NextScene = "Comics_upd07";
			Application.LoadLevel("Loader");
			run.Play("wait 4");
			Assert.Equal("Comics_upd07", Application.loadedLevelName);
			// The last comics end on the extra map, with no exception in the output.
			string output = run.Play("click ButtonNext", "wait 1", "click ButtonNext", "wait 1", "click ButtonNext", "wait 4");
			Assert.Equal("MetaMapCE", Application.loadedLevelName);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void CheatKeyOOpensAllLevelsOnlyWithCheats()
		{
			using (var run = GameTests.NewPlayer())
			{
				// Without cheats, key O leaves the progress and the map as they are.
				OpenMapWith(run, 1);
				run.Play("key O", "wait 1");
				Assert.Equal(1, Player.I.MaxAvailableLevel);
				Assert.Equal("spot_1", SpriteOf(2));
			}
			// The cheats flag is passed to OpenMapWith too, because its reboot would otherwise
			// turn cheats off.
			using (var run = GameTests.NewPlayer(true))
			{
				OpenMapWith(run, true, 1);
				run.Play("key O", "wait 1");
				// With cheats, key O opens all 60 levels with 3 stars each.
				Assert.Equal(60, Player.I.MaxAvailableLevel);
				Assert.Equal(3, Player.I.levelStars[0]);
				Assert.Equal("spot_5", SpriteOf(2));
				Assert.Equal("spot_5", SpriteOf(50));
			}
		}

		[Fact]
		public void TheStoreAnswersUnpaidUnlessATestSaysOtherwise()
		{
			using var run = GameTests.NewPlayer();
			OpenMapWith(run, 1);
			var manager = MetaMapManager.Instance;
			Assert.False(manager.m_BuyButton.gameObject.activeSelf);
			Assert.False(manager.m_RestoreButton.gameObject.activeSelf);

			// the buttons are hidden on this desktop build; shown here as a store platform would show them
			manager.m_BuyButton.gameObject.SetActive(true);
			manager.m_RestoreButton.gameObject.SetActive(true);
			// The store answers unpaid, so nothing is unlocked and the buttons stay.
			string output = run.Play("click ButtonBuy", "wait 1", "click ButtonRestore", "wait 1");
			Assert.Contains("Game wasn't bought!", output);
			Assert.All(Player.I.levelUnlock, unlock => Assert.Equal(0, unlock));
			Assert.False(Player.I.isGameBought);
			Assert.False(manager.m_ShadowBack.gameObject.activeSelf);
			Assert.True(manager.m_BuyButton.gameObject.activeSelf);

			// AnswersPaid is static, so finally resets it and other tests still see an unpaid
			// store.
			try
			{
				Services.AppStore.AnswersPaid = true;
				run.Play("click ButtonBuy", "wait 1");
			}
			finally
			{
				Services.AppStore.AnswersPaid = false;
			}
			// A paid answer unlocks all 60 levels and hides both buttons.
			Assert.All(Player.I.levelUnlock, unlock => Assert.Equal(1, unlock));
			Assert.Equal(60, Player.I.levelUnlock.Length);
			Assert.True(Player.I.isGameBought);
			Assert.False(manager.m_BuyButton.gameObject.activeSelf);
			Assert.False(manager.m_RestoreButton.gameObject.activeSelf);
		}
	}
}
