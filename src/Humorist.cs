/*
 * Runs a unit's work as a timed wait whose length depends on its house level, and hides its model
 * from reaching the work object until it runs home.
 */
namespace TimeManagerEngine
{
	using UnityEngine;
	using System.Collections;
	using System;
	
	public class Humorist : Unit
	{
		public Humorist ()
		{
		}

		/// <summary>
		/// With no house or level 1 this gives 20 seconds, level 2 gives 30, and level 3 gives 40;
		/// any other level gives 20.
		/// </summary>
		float SpeedUpTime {
			get {
				if (objectHouse == null)
					return 20;

				if (objectHouse.level == 1)
					return 20;
				if (objectHouse.level == 2)
					return 30;
				if (objectHouse.level == 3)
					return 40;
				return 20;
			}
		}

		protected override IEnumerator AnimateWork (float duration, Action callback)
		{
			PlayAnimation (ActionType.Act_None, "idle");
			float currentTime = 0;
			// The duration argument is not used; the wait length comes from SpeedUpTime.
			float maxTime = SpeedUpTime;
			PlayAnimation (currentAction, "Work");
			CallSoundAccordingToAction (currentAction);
			while (currentTime < maxTime) {
				currentTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
				
				if (currWorkPanel != null)
					currWorkPanel.UpdateTimer (TimeSpan.FromSeconds (maxTime - currentTime));
				
				yield return null;
			}

			if (callback != null)
				callback ();
		}

		protected override void OnWorkObjectReached ()
		{
			SetVisibleCharacterModel(false);
			base.OnWorkObjectReached();
		}

		protected override void RunToHouse ()
		{
			SetVisibleCharacterModel(true);
			base.RunToHouse();
		}
	}
}
