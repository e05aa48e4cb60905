/*
 * Each test drives a level through GameRun commands ("click", "wait", "show") and reads two
 * things: the text dump that "show" returns, and Player.I.achievements, where an entry of 1 at a
 * trophy's enum index marks it earned. PopupShows looks for the in-game popup's line with a given
 * sprite, and UntilPopup polls that check under a time limit. Earn and Earned write and read the
 * array by enum index, so a test can start with trophies already held. PopupGoes waits out the
 * popup's cycle and checks that no other trophy follows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// Trophies earned in play, from a new profile: the game's popup, the finish panel, the save and the menus' trophy panels.
	public class TrophiesTests
	{
		/// <summary>
		/// The dump line of the in-game popup's trophy image. The sprite name and a newline follow
		/// it, so the whole sprite name has to match and not just its start.
		/// </summary>
		const string Popup = "trophy GUI/GameAchievementPanel/Trophy: ";

		/// <summary>
		/// Takes a fresh dump on every call, so polling it sees the popup as it changes.
		/// </summary>
		static bool PopupShows(GameRun run, string sprite)
		{
			return run.Play("show").Contains(Popup + sprite + "\n");
		}

		/// <summary>
		/// Hands the popup check to run.Until with a limit in seconds.
		/// </summary>
		static void UntilPopup(GameRun run, string sprite, float seconds)
		{
			run.Until(() => PopupShows(run, sprite), seconds);
		}

		/// <summary>
		/// Marks trophies earned directly in the array, without playing for them.
		/// </summary>
		static void Earn(params AchievementType[] types)
		{
			foreach (var type in types)
			{
				Player.I.achievements[(int)type] = 1;
			}
		}

		/// <summary>
		/// Counts a trophy as earned only when its entry is exactly 1.
		/// </summary>
		static bool Earned(AchievementType type)
		{
			return Player.I.achievements[(int)type] == 1;
		}

		// Lets the popup show its trophy, stay and hide (3.5 s) and checks that nothing shows after it.
		static void PopupGoes(GameRun run)
		{
			run.Play("wait 4");
			// The check covers the whole popup path, so this also fails if any other trophy
			// appeared after the first one left.
			Assert.DoesNotContain("trophy GUI/GameAchievementPanel", run.Play("show"));
		}

		[Fact]
		public void RemovingAnObstacleEarnsSinkerOnceAndBuildingAMillBuilderAndTheFinishPanelShowsBoth()
		{
			using var run = GameTests.PlayLevel(1);
			// Before any click, no popup is up.
			Assert.DoesNotContain("trophy GUI/GameAchievementPanel", run.Play("show"));

			run.Play("click #2");
			UntilPopup(run, "sinker", 6f);
			Assert.True(Earned(AchievementType.Sinker));
			// The earn sound is checked while the popup still shows.
			Assert.True(GameTests.SoundPlaying(AudioClipId.sound_achievement_earn));
			PopupGoes(run);

			// The mill takes 3 of the tree's 5 wood.
			run.Until(() => Player.I.ResourcesHave.wood >= 3, 3f);
			run.Play("click #7");
			UntilPopup(run, "builder", 8f);
			Assert.True(Earned(AchievementType.Builder));
			PopupGoes(run);

			// The second fallen tree is no new trophy.
			run.Play("click #8", "click #5");
			// The first task's count reaching 2 means the second tree has been cleared; PopupGoes
			// then confirms it brought no popup.
			run.Until(() => TaskManager.I.taskHaveAmount[0] == 2, 12f);
			PopupGoes(run);

			run.Until(() => Player.I.ResourcesHave.wood >= 5, 10f);
			run.Play("click #6");
			// The finish panel fills its slots in the order the trophies were earned: sinker in
			// Trophy1, builder in Trophy2, and no third slot.
			run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 20f);
			string screen = run.Play("wait 1", "show");
			Assert.Contains("trophy GUI/Windows/FinishPanel/Trophies/Trophy1: sinker", screen);
			Assert.Contains("trophy GUI/Windows/FinishPanel/Trophies/Trophy2: builder", screen);
			Assert.DoesNotContain("Trophy3", screen);
		}

		[Fact]
		public void RestoringADeadTreeEarnsGardenerAndOnLevel6FirstSeed()
		{
			// Level 6: a wizard restores the dead tree #8; its restore_tree task earns FirstSeed there (SecondSeed on level 12).
			using var run = GameTests.PlayLevel(6);
			run.Play("click #8");
			UntilPopup(run, "gardener", 15f);
			// FirstSeed is polled apart from the gardener popup, since its flag may be set after
			// that popup shows.
			run.Until(() => Earned(AchievementType.FirstSeed), 5f);
			Assert.True(Earned(AchievementType.Gardener));
			Assert.False(Earned(AchievementType.SecondSeed));
		}

		[Fact]
		public void ActivatingAPortalEarnsWizard()
		{
			// Level 37: a wizard activates the portal #4 and its twin.
			using var run = GameTests.PlayLevel(37);
			run.Play("click #4");
			UntilPopup(run, "wizard", 10f);
			Assert.True(Earned(AchievementType.Wizard));
		}

		[Theory]
		[InlineData("BoostFreezeTime", AchievementType.TimeMasters, "time_masters")]
		[InlineData("BoostMovementSpeed", AchievementType.Pupil, "pupil")]
		[InlineData("BoostWorkSpeed", AchievementType.Boatman, "boatman")]
		public void ABoostEarnsItsTrophy(string boost, AchievementType trophy, string sprite)
		{
			// Level 56 has all three boosts.
			using var run = GameTests.PlayLevel(56);
			run.Play("click " + boost);
			// The check comes straight after the click, with no wait: a boost earns its trophy at
			// once.
			Assert.True(PopupShows(run, sprite));
			Assert.True(Earned(trophy));
			// A sum of 1 over the whole array shows that this boost earned no trophy besides its
			// own.
			Assert.Equal(1, Player.I.achievements.Sum());
		}

		[Fact]
		public void DrivingOffTheKrakenEarnsSinkerThenNatureUnityOneAfterTheOther()
		{
			// Level 23: the fireman drives off the kraken #3; it is an obstacle too, so both trophies come at once.
			using var run = GameTests.PlayLevel(23);
			run.Play("click #3");
			UntilPopup(run, "sinker", 8f);
			Assert.True(Earned(AchievementType.Sinker));
			// Both flags are already set while only the sinker popup shows.
			Assert.True(Earned(AchievementType.NatureUnity));

			// The second waits until the first has gone: 3.5 s.
			run.Play("wait 3");
			// 3 s is still inside sinker's 3.5 s, so nature_unity must appear within the next
			// second.
			Assert.True(PopupShows(run, "sinker"));
			UntilPopup(run, "nature_unity", 1f);
		}

		[Fact]
		public void FinishingAFifthLevelWithThreeStarsEarnsExpert01()
		{
			// Levels 2..5 were won with three stars before; level 6 with two does not count.
			using var run = GameTests.PlayLevel(1);
			for (int level = 2; level <= 5; level++)
			{
				// levelStars is indexed by level minus one, so levels 2 to 5 are indices 1 to 4.
				Player.I.levelStars[level - 1] = 3;
			}
			// Index 5 is level 6: two stars, which keeps it out of the count.
			Player.I.levelStars[5] = 2;

			// These clicks play level 1 to its end; with four earlier three-star levels, this win
			// makes the fifth.
			run.Play("click #2", "click #8", "click #5", "wait 16", "click #6");
			UntilPopup(run, "expert01", 12f);
			Assert.Equal(3, Player.I.currStarsAmount);
			Assert.True(Earned(AchievementType.Expert01));
			Assert.False(Earned(AchievementType.Expert02));
			run.Until(() => GameTests.Obj("FinishPanel").activeSelf, 10f);
			// Trophy2, because sinker from click #2 fills Trophy1.
			Assert.Contains("trophy GUI/Windows/FinishPanel/Trophies/Trophy2: expert01", run.Play("wait 1", "show"));
		}

		[Fact]
		public void WithTrophiesOffInTheSettingsNoneIsEarned()
		{
			using var run = GameTests.NewPlayer();
			// The flag is set before the game scene loads; the commands after the load dismiss the
			// start panel and the start message.
			ProjectSettings.I.isTrophiesEnabled = false;
			Application.LoadLevel("Game_temp");
			run.Play("wait 2", "click ButtonOk", "wait 1.5", "click ButtonOk", "wait 0.5");

			run.Play("click #2");
			// A task count of 1 shows that the obstacle was cleared, so the trophy would have been
			// due.
			run.Until(() => TaskManager.I.taskHaveAmount[0] == 1, 6f);
			Assert.DoesNotContain("trophy GUI/GameAchievementPanel", run.Play("wait 0.5", "show"));
			Assert.False(Earned(AchievementType.Sinker));
		}

		[Fact]
		public void AnEarnedTrophyIsSavedAndTheMapsAndTheMenusTrophiesShowItWithItsDescription()
		{
			using var run = GameTests.PlayLevel(1);
			run.Play("click #2");
			UntilPopup(run, "sinker", 6f);

			// To the map through the pause panel.
			run.Play("click ButtonPause", "wait 1", "click ButtonMap", "wait 1", "click ButtonYes");
			// Leaving through the pause panel's ButtonYes loads the MetaMap scene.
			run.Until(() => Application.loadedLevelName == "MetaMap", 5f);
			string screen = run.Play("wait 2", "click ButtonTrophies", "wait 1", "click Trophy_Sinker", "show");
			Assert.Contains("windows: AchievementsPanel", screen);
			Assert.Contains("Trophy_Sinker [sinker]", screen);
			// An unearned trophy shows its sprite with "_dis" appended.
			Assert.Contains("Trophy_Builder [builder_dis]", screen);
			Assert.Contains("AchievementDescription/Panel/Title: Sinker", screen);
			Assert.Contains("AchievementDescription/Panel/Body: Clear an obstacle.", screen);

			// After a restart the game comes up in MainMenu and still shows sinker, so the trophy
			// was saved.
			run.Restart();
			screen = run.Play("wait 4", "click ButtonTrophies", "wait 1", "click Trophy_Sinker", "show");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Contains("Trophy_Sinker [sinker]", screen);
			Assert.Contains("Trophy_AllTrophies [all_trophies_dis]", screen);
			Assert.Contains("AchievementDescription/Panel/Body: Clear an obstacle.", screen);
		}

		[Fact]
		public void AllTrophiesComesWithTheLastOfTheOther19()
		{
			using var run = GameTests.PlayLevel(1);
			// Every trophy type except AllTrophies: 19 in all.
			var others = Enum.GetValues(typeof(AchievementType)).Cast<AchievementType>().Where(t => t != AchievementType.AllTrophies);
			// Earning all but Sinker and Builder sets 17 of them; playing then adds the last two.
			Earn(others.Where(t => t != AchievementType.Sinker && t != AchievementType.Builder).ToArray());

			// 18 of 19: no AllTrophies yet.
			run.Play("click #2");
			UntilPopup(run, "sinker", 6f);
			Assert.False(Earned(AchievementType.AllTrophies));
			PopupGoes(run);

			run.Until(() => Player.I.ResourcesHave.wood >= 3, 3f);
			run.Play("click #7");
			UntilPopup(run, "builder", 8f);
			// AllTrophies is set by the time the builder popup shows, and its own popup follows
			// within 4 s.
			Assert.True(Earned(AchievementType.AllTrophies));
			UntilPopup(run, "all_trophies", 4f);

			run.Restart();
			string screen = run.Play("wait 4", "click ButtonTrophies", "wait 1", "show");
			Assert.Contains("Trophy_AllTrophies [all_trophies]", screen);
		}
	}
}
