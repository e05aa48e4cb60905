/*
 * Each test starts from a new player and opens an extras scene by clicking through the main menu
 * and its extras window with run.Play. It then checks the loaded scene, the active objects and the
 * screen text. Picture gives the one picture on show. StartOf reads a level's JSON from streaming
 * assets, giving the starting resources that the guide's counts must match.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TimeManagerEngine.Example;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// The extras scenes, opened from the main menu's extras window.
	public class ExtrasTests
	{
		static string Picture()
		{
			// Single throws unless exactly one active object's name starts with "Art", so this
			// also asserts that only one picture shows.
			return Engine.AllObjects.Single(g => g.activeInHierarchy && g.name.StartsWith("Art")).name;
		}

		[Fact]
		public void ArtShowsOnePictureAtATime()
		{
			using var run = GameTests.NewPlayer();
			string screen = run.Play("click ButtonExtras", "wait 1", "click ButtonArt", "wait 4", "show");
			Assert.Equal("ExtrasArt", Application.loadedLevelName);
			Assert.Equal("Art1", Picture());
			Assert.Contains("buttons: ButtonNext, ButtonBack", screen);

			// Two clicks from Art1 lead to Art3.
			run.Play("click ButtonNext", "click ButtonNext");
			Assert.Equal("Art3", Picture());
			screen = run.Play("click ButtonNext", "show");
			Assert.Equal("Art4", Picture());
			// On the last picture, Art4, only ButtonPrevious and ButtonBack are offered, so the
			// next click on ButtonNext finds nothing to click and the picture stays Art4.
			Assert.Contains("buttons: ButtonPrevious, ButtonBack", screen);
			Assert.Contains("nothing to click: ButtonNext", run.Play("click ButtonNext"));

			run.Play("click ButtonPrevious");
			Assert.Equal("Art3", Picture());
			run.Play("click ButtonBack", "wait 4");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void MusicPlaysTheChosenTrack()
		{
			using var run = GameTests.NewPlayer();
			run.Play("click ButtonExtras", "wait 1", "click ButtonMusic", "wait 4");
			Assert.Equal("ExtrasMusic", Application.loadedLevelName);
			var music = (AudioSource)Kit.Get(AudioManager.I, "musicSource");
			Assert.Equal("music_main_menu", music.clip.name);

			run.Play("click ButtonTrack2", "wait 1");
			Assert.Equal("music_comics", music.clip.name);
			Assert.True(music.isPlaying);
			run.Play("click ButtonTrack5", "wait 1");
			Assert.Equal("music_01", music.clip.name);
		}

		[Fact]
		public void GuideListsTheLevelsAndShowsTheChosenOne()
		{
			using var run = GameTests.NewPlayer();
			// With the third level as the highest open, only 3 of the guide's 60 level buttons are
			// interactable.
			Player.I.MaxAvailableLevel = 3;
			string screen = run.Play("click ButtonExtras", "wait 1", "click ButtonGuide", "wait 4", "show");
			Assert.Equal("ExtrasGuide", Application.loadedLevelName);
			var buttons = Object.FindObjectsOfType<GuideButton>().Select(b => b.GetComponent<UnityEngine.UI.Button>()).ToList();
			Assert.Equal(60, buttons.Count);
			Assert.Equal(3, buttons.Count(b => b.interactable));
			Assert.Contains("GuideButton(Clone)/LevelName: Level 60", screen);

			var image = Engine.AllObjects.Single(g => g.name == "LevelImage").GetComponent<UnityEngine.UI.Image>();
			Assert.Equal("guide_level_1", image.sprite.name);
			// This button belongs to a level past MaxAvailableLevel, so the picture stays on level
			// 1's.
			run.Play("click GuideButton(Clone)#4");
			Assert.Equal("guide_level_1", image.sprite.name);

			screen = run.Play("click GuideButton(Clone)#3", "show");
			Assert.Equal("guide_level_3", image.sprite.name);
			// The guide's four counts must equal the start_condition of level 3's file.
			var start = StartOf(3);
			Assert.Contains("ExtrasGuide/FoodCount: " + start.food, screen);
			Assert.Contains("ExtrasGuide/WoodCount: " + start.wood, screen);
			Assert.Contains("ExtrasGuide/StoneCount: " + start.stone, screen);
			Assert.Contains("ExtrasGuide/CrystalCount: " + start.gem, screen);
		}

		// The resources that the level's file starts with.
		static LDStartCondition StartOf(int level)
		{
			string path = Path.Combine(Application.streamingAssetsPath, "Levels", level + ".json");
			// A level with no file gives a default LDStartCondition, so the screen's counts are
			// compared against its default amounts.
			return File.Exists(path) ? JsonConvert.DeserializeObject<LDLevelData>(File.ReadAllText(path)).start_condition : new LDStartCondition();
		}
	}
}
