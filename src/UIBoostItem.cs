/*
 * Drives one boost button's visuals each frame from the BoostsManager entry matching boostType.
 * The button shows a working state with a remaining-time bar, a cooldown state with a partial fill
 * and a moving line, or a ready state. It greys out and disables itself when the boost is
 * unavailable. It plays an effect and a sound when the cooldown ends, and a click asks the manager
 * to use the boost.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class UIBoostItem : MonoBehaviour
    {
        public BoostsManager.BoostType boostType;


        public tk2dFilledSprite sprite_foreground;
        public tk2dBaseSprite sprite_background;
        public tk2dBaseSprite sprite_active;

        public tk2dUIProgressBar workTimeProgressBar;

        public tk2dBaseSprite sprite_coolDownLine;
        /// <summary>
        /// Fill range used while cooling down, so the foreground never shows fully empty or fully
        /// full until ready.
        /// </summary>
        public float fill_minVal = 0.092f;
        public float fill_maxVal = 0.94f;

        public Vector3 coolDownLine_minPos = new Vector3(0.0f, -69.6f, -0.7f);
        public Vector3 coolDownLine_maxPos = new Vector3(0.0f, 19.0f, -0.7f);

        private Vector3 effectSpawnLocalPos = new Vector3(0, 30, -5);

        public BoostsManager.Boost boost
        {
            get
            {
                // Null until the manager has built its boosts table. Update skips the frame in
                // that case.
                if (wqLocalSingletonBehaviour<BoostsManager>.I.boosts == null)
                    return null;
                return wqLocalSingletonBehaviour<BoostsManager>.I.boosts[boostType];
            }
        }
        void Update()
        {
            if (boost == null)
                return;
            
            // Вырубаем бонус полностью, если он недоступен, запрещая Юпдейт
            if (!boost.isAvailable)
            {
                workTimeProgressBar.gameObject.SetActive(false);
                sprite_active.gameObject.SetActive(false);
                sprite_coolDownLine.gameObject.SetActive(false);
                sprite_background.gameObject.SetActive(true);
                sprite_background.color = new Color(.5f, .5f, .5f);
                sprite_foreground.gameObject.SetActive(false);
                // Disabling the component stops all later Update calls, so an unavailable boost is
                // never rechecked here.
                this.enabled = false;
                return;
            }

            if (sprite_coolDownLine.gameObject.activeSelf && boost.isReadyToUse)
            {
                OnBoostCooldownComplete();
            }


            // Включаем панель-иконку, если бонус работает
            sprite_active.gameObject.SetActive(boost.isWorking);

            // Включаем полосу таймера, если бонус работает
            workTimeProgressBar.gameObject.SetActive(boost.isWorking);

            // Включаем фон, если бонус не работает
            sprite_background.gameObject.SetActive(!boost.isWorking);

            // Включаем кулдаун тоже в том случае, если бонус не работает и не в полной готовности
            sprite_foreground.gameObject.SetActive(!boost.isWorking);
            sprite_coolDownLine.gameObject.SetActive(!boost.isReadyToUse && !boost.isWorking);


            if (!boost.isReadyToUse && !boost.isWorking)
            {
                // Turns remaining cooldown into progress. Example: 30 s left of 60 gives 0.5, then
                // a fill of 0.5*(0.94-0.092)+0.092 = 0.516.
                float percent = 1.0f - boost.RemainingCooldownTime / BoostsManager.BoostCooldownTime[boostType];
                sprite_foreground.fillValue = percent * (fill_maxVal - fill_minVal) + fill_minVal;  
                // Finished cooldown snaps to a full fill rather than the 0.94 cap.
                if (Mathf.Approximately(percent, 1.0f))
                    sprite_foreground.fillValue = 1.0f;
          
                sprite_foreground.Build();
                // The line moves linearly between the two positions. At 0.5, y = -25.3.
                sprite_coolDownLine.transform.localPosition = percent * (coolDownLine_maxPos - coolDownLine_minPos) + coolDownLine_minPos;         
       
            }

            if (boost.isWorking)
            {
                // Remaining work time as a fraction of the total, so the bar shrinks from 1 toward
                // 0.
                float percent = boost.remainingWorkTime / BoostsManager.BoostWorkTime[boostType];

                workTimeProgressBar.Value = percent;
            }

        }

        void OnBoostCooldownComplete()
        {
            wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BoostAvailable, transform.position + effectSpawnLocalPos, null, true);
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_ready, 0f);
        }

        void OnClick()
        {
            wqLocalSingletonBehaviour<BoostsManager>.I.UseBoost(boostType);
        }
    }
}
