/*
 * Pops up a banner for a newly earned achievement: Show plays a sound, sets the icon and runs a
 * coroutine that plays the show clip, holds, then hides; IsAnimate stays true for the whole run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class GameAchievementPanel : MonoBehaviour 
	{
		public AchievementDescription achievementDescription;
		public AchievementElement trophieIcon;
		public Animation anim;

		private bool isAnimate = false;
	

		#region PROPERTIES

		public bool IsAnimate
		{
			get
			{
				return this.isAnimate;
			}
		}

		#endregion

		#region PUBLIC MEMBERS

		public void Show(AchievementType type)
		{
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_achievement_earn);
			this.trophieIcon.Init(type);
			StartCoroutine(IE_Showing());
		}

		#endregion

		#region PRIVATE MEMBERS

		IEnumerator IE_Showing()
		{
			this.isAnimate = true;

			this.anim.Play("game_achievement_show");
			while(this.anim.isPlaying)
			{
				yield return 0;
			}

			yield return new WaitForSeconds(2f);

			// The hide waits while the description panel is open, so the banner stays up until it
			// closes.
			if(this.achievementDescription.panel != null)
			{
				while(this.achievementDescription.panel.activeSelf)
				{
					yield return 0;
				}
			}

			this.anim.Play("game_achievement_hide");
			while(this.anim.isPlaying)
			{
				yield return 0;
			}

			// The flag clears only after this extra pause.
			yield return new WaitForSeconds(0.5f);

			this.isAnimate = false;
		}


		#endregion
	}
}
