/*
 * Drives one tutorial step: queuing an action advances the tutorial and, on the first pass, waits
 * for a Worker to exist and then freezes game time. Dequeuing advances again and resumes time.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation03 : TutorialImplementation
    {
        /// <summary>
        /// Cleared by Waiter after the first freeze, so later queue clicks start no new wait.
        /// </summary>
        private bool m_IsNeedToRunWaiter = true;

        public void OnActionQueueButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
            if (m_IsNeedToRunWaiter)
            {
                StartCoroutine(Waiter());
            }
        }

        public void OnActionDequeuButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
            wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale = 1;
        }

        private IEnumerator Waiter()
        {
            while (FindObjectOfType<Worker>() == null)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.25f);
            m_IsNeedToRunWaiter = false;
            wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale = 0;
        }

        void OnDisable()
        {
            // Resets time scale to 1 so that disabling this step mid-freeze does not leave the
            // game paused.
            wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale = 1;
        }
    }
}
