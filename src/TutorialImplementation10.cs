/*
 * Tutorial step that finds the Hall under a clicked button by raycasting from it, hides the
 * current hint, and advances the tutorial once that Hall reports its work finished.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation10 : TutorialImplementation
    {
        private Hall cachedHall;
        /// <summary>
        /// Tracks whether WorkFinished_handler is subscribed to cachedHall, so OnDisable
        /// unsubscribes only when a subscription exists.
        /// </summary>
        bool workFinishedEventAssociated;

        void Start()
        {
            workFinishedEventAssociated = false;
        }

        void OnDisable()
        {
            if (cachedHall != null && workFinishedEventAssociated)
            {
                workFinishedEventAssociated = false;
                cachedHall.workFinished_event -= WorkFinished_handler;
            }
        }

        void OnHallBtn_clicked(tk2dUIItem btn)
        {
            // Casts along the button's forward axis up to 1000 units, and the loop keeps the first
            // hit whose collider has a Hall component.
            var rayHits = Physics.RaycastAll(btn.transform.position, btn.transform.forward, 1000);
            for (int i = 0; i < rayHits.Length; i++)
            {
                cachedHall = rayHits[i].collider.GetComponent<Hall>();
                if (cachedHall != null)
                {
                    break;
                }
            }

            ObjButton_Clicked(btn);
            HideCurrent();

            workFinishedEventAssociated = true;
            cachedHall.workFinished_event += WorkFinished_handler;
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        }

        void WorkFinished_handler()
        {
            workFinishedEventAssociated = false;
            // Unsubscribes before advancing, so one click produces one advance.
            cachedHall.workFinished_event -= WorkFinished_handler;

            Next();
        }
    }
}
