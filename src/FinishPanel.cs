/*
 * Sets up the level-complete window: at show start it picks buttons by stars, fills trophy slots
 * from earned achievements, shifts the trophy row to fit and saves level data; once shown it
 * reports and reveals the stars. Both buttons close the window before loading a level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class FinishPanel : wqWindowCustomClip
	{

		public GameObject 		buttonGroupNormal;
		public GameObject 		buttonGroupExpert;
		public GameObject 		trophiesGroup;
		public GameObject[] 	stars;
		public AchievementElement[] trophies;

		private float 			trophiesOffsetX = 160f;
		private Vector3 		pos = Vector3.zero;
		private int 			i;
		private int 			counter;

		protected override void OnStartShow()
		{
			base.OnStartShow ();

			// Three or more stars get the expert button set and fewer get the normal one, so
			// exactly one group is active.
			buttonGroupNormal.SetActive ((Player.Instance.currStarsAmount < 3));
			buttonGroupExpert.SetActive ((Player.Instance.currStarsAmount >= 3));

			// Spacing comes from the first slot's x distance, so the array must hold at least one
			// trophy.
			trophiesOffsetX = Mathf.Abs (trophies[0].transform.localPosition.x);

			counter = 0;
			for(i=0; i < trophies.Length; i++)
			{
				if(i < wqLocalSingletonBehaviour<AchievementManager>.I.earnedList.Count)
				{
					trophies[i].Init(wqLocalSingletonBehaviour<AchievementManager>.I.earnedList[i]);
					trophies[i].gameObject.SetActive(true);
					counter++;
				}
				else
				{
					trophies[i].gameObject.SetActive(false);
				}
			}

			pos = trophiesGroup.transform.localPosition;

			// With the first slot at x = -160, one trophy shifts the row 160 and two shift it 80;
			// any other count leaves it in place.
			if(counter == 1)
			{
				pos.x += trophiesOffsetX;
			}
			else if(counter == 2)
			{
				pos.x += (trophiesOffsetX / 2f);
			}

			trophiesGroup.transform.localPosition = pos;

			Player.I.SaveLevelData();
		}

		protected override void OnFinishShow()
		{
			base.OnFinishShow ();

			AnalyticsEvents.SendEvent(AnalyticsEvents.m_LevelStars + Player.I.CurrentLevel + " - " + Player.I.currStarsAmount);
			StartCoroutine (IE_ShowStars());
		}

		public void OnButtonContinue_Click()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd (this, true);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToGame (false);
			wqLocalSingletonBehaviour<LevelDataManager>.Instance.NextLevel ();
		}

		public void OnButtonRestart_Click()
		{
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd (this, true);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToGame();
			wqLocalSingletonBehaviour<LevelDataManager>.Instance.RestartLevel();
		}

		IEnumerator IE_ShowStars()
		{
			Debug.Log(Player.Instance.currStarsAmount);

			// Reveals stars[0] to stars[n-1] one every 0.2 s, so three stars take 0.6 s; stars
			// must hold at least that many entries.
			for(i=0; i < Player.Instance.currStarsAmount; i++)
			{
				yield return new WaitForSeconds(0.2f);

				stars[i].SetActive(true);
			}
		}
	}
}
