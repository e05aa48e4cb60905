using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// The three boosts of the bottom panel, from a new profile: which show, what each does, and their work and cooldown.
	public class BoostsTests
	{
		/// <summary>
		/// Single throws unless exactly one active Unit exists, so exactly one worker must be out
		/// when this is called.
		/// </summary>
		static Unit ActiveUnit()
		{
			return Engine.AllObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Unit>()).Single(u => u != null);
		}

		/// <summary>
		/// The ready effect counts only while one of its objects is active in the hierarchy.
		/// </summary>
		static bool ReadyEffectShows()
		{
			return Engine.AllObjects.Any(g => g.activeInHierarchy && g.name.StartsWith("EffectBoostAvailable"));
		}

		[Fact]
		public void OnlyTheLevelsBoostsShowAndOneItLacksIsGreyedAndCannotBeUsed()
		{
			// Level 9 lists movement speed and work speed.
			using var run = GameTests.OpenLevel(9);
			string screen = run.Play("show");
			Assert.Contains("boost MovementSpeed: ready", screen);
			Assert.Contains("boost WorkSpeed: ready", screen);
			Assert.DoesNotContain("boost FreezeTime", screen);
			Assert.Contains("BoostMovementSpeed, BoostWorkSpeed", screen);
			// The boosts are ready from the start, yet the effect shows only when a boost comes
			// back from cooldown (see the last test).
			Assert.False(ReadyEffectShows());

			// The lacking boost's object is inactive, yet its background is still set to half of
			// each colour channel.
			var freeze = GameTests.Obj("BoostFreezeTime").GetComponent<UIBoostItem>();
			Assert.False(freeze.gameObject.activeSelf);
			Assert.Equal(new Color(0.5f, 0.5f, 0.5f), freeze.sprite_background.color);
			Assert.Equal("boost_freezetime", freeze.sprite_background.CurrentSprite.name);

			// Using it from code does not start it either.
			BoostsManager.I.UseBoost(BoostsManager.BoostType.FreezeTime);
			Assert.False(BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking);
		}

		[Fact]
		public void MovementSpeedMakesAWorkerWalkTwiceAsFast()
		{
			// Level 56: the worker of the house at the left walks 360 units right to dry the swamp #6.
			using var run = GameTests.PlayLevel(56);
			run.Play("click BoostMovementSpeed", "click #6", "wait 0.1");
			var worker = ActiveUnit();
			Assert.Equal("Run", worker.animator.CurrentState);
			float x = worker.transform.position.x;

			// 500 a second, doubled.
			run.Play("wait 0.1");
			// At 500 × 2 = 1000 units a second, 0.1 s is 100 units. The 95–105 range allows for
			// frame steps.
			Assert.InRange(worker.transform.position.x - x, 95f, 105f);
		}

		[Fact]
		public void WorkSpeedHalvesTheWorkAndTheFarmsGrowth()
		{
			using var run = GameTests.PlayLevel(56);
			string screen = run.Play("show");
			Assert.Contains("object #15 Obj_Farm01 sprite farm_norn", screen);

			// Taking the stone takes the config's 2 seconds, 1 with the boost; the worker walks 0.3 s there.
			screen = run.Play("click BoostWorkSpeed", "click #11", "wait 1.5", "show");
			Assert.Contains("boost WorkSpeed: working", screen);
			// 2 × 0.5 = 1 s of work plus 0.3 s of walking fits in the 1.5 s wait, so stone #11 is
			// gone.
			Assert.DoesNotContain("object #11 ", screen);

			// The farm's 8 seconds of growth take 4.
			screen = run.Play("wait 2.5", "show");
			// 8 s halved is 4 s. 1.5 + 2.5 = 4 s after the click, the farm shows its grown sprite.
			Assert.Contains("object #15 Obj_Farm01 sprite obj_farm01", screen);
		}

		[Fact]
		public void FreezeTimeStopsTheLevelTimerWhileItWorks()
		{
			using var run = GameTests.PlayLevel(56);
			// The timer's Value falls while the level runs, so each check compares against an
			// earlier reading.
			var timer = TimerPanel.I.timeProgress;
			float running = timer.Value;
			run.Play("wait 0.5");
			Assert.True(timer.Value < running);

			// 0.3 + 14 s stays inside the boost's 15 s of work (see the last test), so the reading
			// must not move.
			run.Play("click BoostFreezeTime", "wait 0.3");
			float frozen = timer.Value;
			run.Play("wait 14");
			Assert.Equal(frozen, timer.Value);

			// At 15.8 s after the click the 15 s are over and the timer runs again.
			run.Play("wait 1.5");
			Assert.True(timer.Value < frozen);
		}

		[Fact]
		public void ABoostWorksThenCoolsDownThenComesBackWithItsEffectAndSound()
		{
			using var run = GameTests.PlayLevel(56);
			int used = 0;
			// Counts each start of a boost. Clicks during work or cooldown must not add to it.
			BoostsManager.I.event_boostUsed += type => used++;

			// 15 seconds of work: the bar runs down; a click meanwhile does nothing.
			string screen = run.Play("click BoostMovementSpeed", "wait 7.5", "show");
			Assert.Equal(1, used);
			// 7.5 of the 15 s are gone, so half the bar is left.
			Assert.Contains("boost MovementSpeed: working 50%", screen);
			Assert.Contains("boost WorkSpeed: ready", screen);
			screen = run.Play("click BoostMovementSpeed", "show");
			Assert.Equal(1, used);
			Assert.Contains("boost MovementSpeed: working 50%", screen);

			// Then 45 seconds of cooldown, when clicks do nothing either.
			screen = run.Play("wait 7.5", "show");
			// The 15 s of work are over: the speed coefficient is back to 1 and the cooldown bar
			// starts at 0%.
			Assert.Contains("boost MovementSpeed: cooldown 0%", screen);
			Assert.Equal(1f, BoostsManager.I.MovementSpeedCoeff);
			screen = run.Play("click BoostMovementSpeed", "wait 22.4", "show");
			Assert.Equal(1, used);
			// 22.4 of the 45 s of cooldown is about half.
			Assert.Contains("boost MovementSpeed: cooldown 50%", screen);
			// 44.8 of 45 s: still cooling, so neither the effect nor the sound is on yet.
			run.Play("wait 22.4");
			Assert.False(ReadyEffectShows());
			Assert.False(GameTests.SoundPlaying(AudioClipId.sound_bonus_ready));

			// Ready again: its effect and sound, and a click starts it anew.
			screen = run.Play("wait 0.2", "show");
			Assert.Contains("boost MovementSpeed: ready", screen);
			Assert.True(ReadyEffectShows());
			Assert.True(GameTests.SoundPlaying(AudioClipId.sound_bonus_ready));
			screen = run.Play("click BoostMovementSpeed", "show");
			Assert.Equal(2, used);
			Assert.Contains("boost MovementSpeed: working 100%", screen);
		}
	}
}
