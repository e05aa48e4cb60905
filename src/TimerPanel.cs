/*
 * Level clock for normal mode that takes away three stars as time thresholds pass; in other modes
 * Start deactivates the panel. IE_UpdateTimer advances a level time every 0.2 seconds and warns
 * before each threshold with an animation and a ticking sound. At each threshold it lowers
 * Player.Instance.currStarsAmount, starts IE_HideStar and drains the progress bar piecewise. Star
 * index 0 is tied to TaskManager's endCodtitionAmount03, index 1 to 02 and index 2 to 01.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	public class TimerPanel : wqLocalSingletonBehaviour< TimerPanel >
	{
		public tk2dTextMesh	levelNumber;

        public tk2dUIProgressBar timeProgress;
        public GameObject timeProgressFiller;
        public ParticleSystem hideEffect;
		public GameObject[] stars;
		public Animation[] starsAnims;

		/// <summary>
		/// Bar value at each star loss: the bar falls from 1 to 0.5 by the first threshold, to 0.2
		/// by the second and to 0 by the third.
		/// </summary>
		float[]	progressValue = new float[] { 0.5f, 0.2f, 0.0f };
		float	levelTime = 0f;

		bool[]	isNeedHidding = new bool[] { true, true, true };
		bool[]	isNeedAnimating = new bool[] { true, true, true };
		bool[] isNeedAlert = new bool[] { true, true, true };

		/// <summary>
		/// Number of stars already lost; it selects the bar segment and ends the loop once it
		/// reaches 3.
		/// </summary>
		int		currIndex = 0;

		float offLevelTimeToAnim = 5f;
        float alertDelaySeconds = 10f;
		public bool	PauseTimer = false;

        Vector3 hideEffectPos = Vector3.zero;

		void Start()
        {
			Player.Instance.currStarsAmount = 3;

            levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("game_txt_level"), Player.Instance.CurrentLevel);
            levelNumber.Commit();

			if (Player.Instance.CurrentMode == GameMode.Normal)
			{
				StartCoroutine(IE_UpdateTimer());
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		IEnumerator IE_UpdateTimer()
		{
			while( currIndex < 3 ) 
			{
				yield return new WaitForSeconds(0.2f);

				// Each tick adds 0.2 seconds scaled by the game time scale; the freeze boost or
				// PauseTimer make it add nothing.
				float curDTime = 0.2f * wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale;
				if (wqLocalSingletonBehaviour<BoostsManager>.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking)
					curDTime = 0f;
				if (PauseTimer)
					curDTime = 0f;

				levelTime += curDTime;


				// The warning animation starts once fewer than 5 seconds remain before a
				// threshold; this else-if chain plays at most one animation per tick.
				if (isNeedAnimating[0] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount03 - levelTime)
				{
					starsAnims[0].Play();
					isNeedAnimating[0] = false;
				}
				else if (isNeedAnimating[1] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount02 - levelTime)
				{
					starsAnims[1].Play();
					isNeedAnimating[1] = false;
				}
				else if (isNeedAnimating[2] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount01 - levelTime)
				{
					starsAnims[2].Play();
					isNeedAnimating[2] = false;
				}

                // The ticking sound fires once per threshold, 10 seconds ahead; these checks are
                // independent, so several can sound in one tick.
                if (isNeedAlert[0] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endCodtitionAmount03)
                {
                    isNeedAlert[0] = false;
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking, 0f);
                }
                if (isNeedAlert[1] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endCodtitionAmount02)
                {
                    isNeedAlert[1] = false;
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking, 0f);
                }
                if (isNeedAlert[2] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endCodtitionAmount01)
                {
                    isNeedAlert[2] = false;
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking, 0f);
                }

				// At most one star is removed per tick, so if time jumps past two thresholds, the
				// second star goes on the next tick.
				if( isNeedHidding[0] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount03 )
				{
					Player.Instance.currStarsAmount = 2;

					isNeedHidding[0] = false;
					StartCoroutine( IE_HideStar(0) );
					currIndex = 1;
				}
				else if( isNeedHidding[1] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount02 )
				{
					Player.Instance.currStarsAmount = 1;

					isNeedHidding[1] = false;
					StartCoroutine( IE_HideStar(1) );
					currIndex = 2;
				}
				else if( isNeedHidding[2] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount01 )
				{
					Player.Instance.currStarsAmount = 0;

					isNeedHidding[2] = false;
					StartCoroutine( IE_HideStar(2) );
					currIndex = 3;
				}

				if( currIndex == 0 )
				{
					// Example: with threshold 03 at 60 and levelTime 30, the bar is 1 - 0.5 * 0.5
					// = 0.75.
					timeProgress.Value = 1f - (1f - progressValue[0]) * (levelTime / wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount03);
				}
				else if( currIndex == 1 )
				{
					// Interpolates from 0.5 to 0.2 between thresholds 03 and 02, which must
					// differ; with 60 and 90 and a levelTime of 75 it gives 0.5 - 0.3 * 15 / 30 =
					// 0.35.
					timeProgress.Value = progressValue[0] - (progressValue[0] - progressValue[1]) * (levelTime - wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount03)/ (wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount02 - wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount03);
				}
				else if( currIndex == 2 )
				{
					timeProgress.Value = progressValue[1] - (progressValue[1] - progressValue[2]) * (levelTime - wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount02) / (wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount01 - wqLocalSingletonBehaviour<TaskManager>.Instance.endCodtitionAmount02);
				}
				else if( currIndex == 3 )
				{
					timeProgress.Value = 0f;
				}
			}
		}

		IEnumerator	IE_HideStar(int	index)
        {
			// All hides share one particle effect and hideEffectPos, so a hide started while
			// another plays moves that effect to the newer star.
			stars[ index ].SetActive( false );

            hideEffectPos = stars[index].transform.localPosition;
            hideEffectPos.z = hideEffect.transform.localPosition.z;
            hideEffect.transform.localPosition = hideEffectPos;
            hideEffect.gameObject.SetActive(true);
			hideEffect.Play();

            if (index == 2)
            {
                timeProgressFiller.SetActive(false);
            }

            // Waits for the effect to finish, then 0.2 seconds more, before hiding it; after the
            // last star the whole progress bar is hidden too.
            while (hideEffect.isPlaying)
            {
				yield return 0;
			}
            
            yield return new WaitForSeconds(0.2f);


            hideEffect.gameObject.SetActive(false);
            if (index == 2)
            {
                timeProgress.gameObject.SetActive(false);
            }
		}
	}
}
