/*
 * Plays the main menu from the start on a data folder of its own: the first-run name prompt,
 * reports of bad commands, profiles, settings, trophies, extras and quitting. Some tests start
 * from GameRun directly, with no profile yet. Others start from GameTests.NewPlayer, with Ann
 * already made and greeted. The quit test reboots on the same folder with Restart, so it can check
 * what was saved.
 */
using System.IO;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class MainMenuTests
	{
		[Fact]
		public void StartShowsTheMenuWithItsMusicAndAsksForAName()
		{
			// With no profile yet, cancel is disabled. The profiles test shows it enabled once a
			// profile exists.
			using var run = new GameRun();
			string screen = run.Play("wait 4", "show");
			Assert.Contains("music_main_menu", screen);
			Assert.Contains("== scene MainMenu", screen);
			Assert.Contains("windows: NewPlayerPanel", screen);
			Assert.Contains("ButtonCancel (disabled)", screen);
		}

		[Fact]
		public void ABadCommandIsReportedAndThePlayGoesOn()
		{
			using var run = new GameRun();
			// Play stops at the first line for which Game.Execute returns false. The final show
			// still printing its windows proves that none of the four bad lines stopped the play.
			string output = run.Play("wait 4", "key Nokey", "wait soon", "click ButtonPlay#", "click #x", "show");
			Assert.Contains("unknown key: Nokey", output);
			Assert.Contains("not a number of seconds: soon", output);
			Assert.Contains("nothing to click: ButtonPlay#", output);
			Assert.Contains("nothing to click: #x", output);
			Assert.Contains("windows: NewPlayerPanel", output);
		}

		[Fact]
		public void AnEmptyNameIsRefusedThenANameGreetsThePlayer()
		{
			using var run = new GameRun();
			// Confirming an empty name opens a message instead of creating a profile.
			string screen = run.Play("wait 4", "click ButtonOk", "wait 1", "show");
			Assert.Contains("windows: MessagePanel", screen);
			Assert.Contains("Please enter a name.", screen);
			// Closing the message returns to the name prompt.
			Assert.Contains("windows: NewPlayerPanel", run.Play("click ButtonOk", "wait 1", "show"));
			screen = run.Play("type Ann", "click ButtonOk", "wait 1", "show");
			Assert.Contains("windows: \n", screen);
			Assert.Contains("Welcome, Ann", screen);
		}

		[Fact]
		public void ProfilesAreCreatedSelectedAndDeleted()
		{
			using var run = GameTests.NewPlayer();
			// With only one profile, delete is disabled.
			string screen = run.Play("click ButtonProfiles", "wait 1", "show");
			Assert.Contains("ButtonDelete (disabled)", screen);
			screen = run.Play("click ButtonCreate", "wait 1", "show");
			Assert.Contains("windows: NewPlayerPanel", screen);
			Assert.DoesNotContain("ButtonCancel (disabled)", screen);
			screen = run.Play("type Ann", "click ButtonOk", "wait 1", "show");
			// A name already in use is refused with a message.
			Assert.Contains("A player with this name already exists.", screen);
			run.Play("click ButtonOk", "wait 1", "type Bob", "click ButtonOk", "wait 1");
			// Clicking a slot selects that profile. The greeting and the slot's border follow the
			// selection.
			screen = run.Play("click Player1", "wait 1", "show");
			Assert.Contains("PlayersPanel/Player2: Bob", screen);
			Assert.Contains("Welcome, Ann", screen);
			Assert.True(GameTests.Obj("Player1").transform.Find("Border").gameObject.activeSelf);
			Assert.False(GameTests.Obj("Player2").transform.Find("Border").gameObject.activeSelf);
			// Deleting Ann moves Bob up into the first slot. With one profile left, delete is
			// disabled again.
			screen = run.Play("click ButtonDelete", "wait 1", "click ButtonYes", "wait 1", "show");
			Assert.DoesNotContain("Player1: Ann", screen);
			Assert.Contains("Player1: Bob", screen);
			Assert.Contains("ButtonDelete (disabled)", screen);
			// Bob plus P2 to P6 makes six profiles, after which create is disabled.
			for (int i = 2; i <= 6; i++)
			{
				run.Play("click ButtonCreate", "wait 1", "type P" + i, "click ButtonOk", "wait 1");
			}
			Assert.Contains("ButtonCreate (disabled)", run.Play("show"));
		}

		[Fact]
		public void SettingsSetMuteDeclineAndSave()
		{
			using var run = GameTests.NewPlayer();
			// Sound starts at 80 and steps down by 10 to 70. The music button mutes music to 0 and
			// stays pressed.
			string screen = run.Play("click ButtonSettings", "wait 1", "click ButtonSoundLess", "click ButtonMusic", "click ToggleFullscreen", "show");
			Assert.Contains("slider SliderSound: 70", screen);
			Assert.Contains("slider SliderMusic: 0", screen);
			Assert.Contains("ButtonMusic (pressed)", screen);
			Assert.Contains("ToggleFullscreen (off)", screen);
			// Decline throws away the changes, so both values are back at 80 when the panel is
			// reopened.
			screen = run.Play("click ButtonDecline", "wait 1", "click ButtonSettings", "wait 1", "show");
			Assert.Contains("slider SliderSound: 80", screen);
			Assert.Contains("slider SliderMusic: 80", screen);
			// Sound 80 + 10 = 90 and music 80 - 10 = 70, kept because Ok saves them.
			screen = run.Play("click ButtonSoundMore", "click ButtonMusicLess", "click ButtonOk", "wait 1", "click ButtonSettings", "wait 1", "show");
			Assert.Contains("slider SliderSound: 90", screen);
			Assert.Contains("slider SliderMusic: 70", screen);
			// The relax toggle switches the player's mode at once and turns the normal toggle off.
			screen = run.Play("click ButtonMode", "wait 1", "click ToggleRelax", "show");
			Assert.Contains("ToggleRelax (on)", screen);
			Assert.Contains("ToggleNormal (off)", screen);
			Assert.Equal(GameMode.Relax, Player.I.CurrentMode);
			screen = run.Play("click ButtonOk", "wait 1", "click ButtonCredits", "wait 1", "show");
			Assert.Contains("windows: CreditsPanel", screen);
			Assert.Contains("windows: SettingsPanel", run.Play("click ButtonOk", "wait 1", "show"));
		}

		[Fact]
		public void TrophiesShowTheirDescriptionAndExtrasClose()
		{
			using var run = GameTests.NewPlayer();
			// A new profile has earned no trophies, so each shows its "_dis" sprite. Clicking one
			// shows its title.
			string screen = run.Play("click ButtonTrophies", "wait 1", "click Trophy_Sinker", "show");
			Assert.Contains("Trophy_Sinker [sinker_dis]", screen);
			Assert.Contains("Trophy_Fearless [fearless_dis]", screen);
			Assert.Contains("Panel/Title: Sinker", screen);
			Assert.Contains("windows: \n", run.Play("click ButtonOk", "wait 1", "show"));
			Assert.Contains("windows: ExtrasPanel", run.Play("click ButtonExtras", "wait 1", "show"));
			Assert.Contains("windows: \n", run.Play("click ButtonCancel", "wait 1", "show"));
		}

		[Fact]
		public void QuitAsksThenSavesAndTheNextRunRemembers()
		{
			using var run = GameTests.NewPlayer();
			// The saved sound volume drops from 80 to 70 for the restart check below.
			run.Play("click ButtonSettings", "wait 1", "click ButtonSoundLess", "click ButtonOk", "wait 1");
			// No closes the quit question and leaves the menu open.
			Assert.Contains("windows: \n", run.Play("click ButtonQuit", "wait 1", "click ButtonNo", "wait 1", "show"));
			run.Play("click ButtonQuit", "wait 1", "click ButtonYes");
			// Yes sets the engine's quit flag.
			Assert.True(UnityEngine.Engine.IsQuit);

			// Booting again on the same folder must bring back Ann and the saved 70 instead of
			// asking for a name.
			run.Restart();
			string screen = run.Play("wait 4", "click ButtonSettings", "wait 1", "show");
			Assert.Contains("Welcome, Ann", screen);
			Assert.DoesNotContain("NewPlayerPanel", screen);
			Assert.Contains("slider SliderSound: 70", screen);
		}
	}
}
