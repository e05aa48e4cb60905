/*
 * Runs a chest tutorial: in profile mode 1, Launch skips the base launch and waits for a chest.
 * EnemyManager's chest-created event blocks UI, attaches an arrow to the chest and calls Next
 * after two seconds, and chest destruction also calls Next. OnDisable detaches what is still
 * subscribed.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation13 : TutorialImplementation
    {
        bool chestWasCreatedHandlerCalled;
        [SerializeField]
        Transform arrow;
        [SerializeField]
        Transform tip;

        void WaitChest()
        {
            HideCurrent();

            chestWasCreatedHandlerCalled = false;

            wqLocalSingletonBehaviour<EnemyManager>.I.chestCreated_event += ChestWasCreated_handler;
            wqLocalSingletonBehaviour<EnemyManager>.I.chestDestoyed += Next;
        }

        void OnDisable()
        {
            // ChestWasCreated_handler removes itself, so the flag avoids a second removal; both
            // removals need EnemyManager initialised.
            if (!chestWasCreatedHandlerCalled && wqLocalSingletonBehaviour<EnemyManager>.Inited)
            {
                wqLocalSingletonBehaviour<EnemyManager>.I.chestCreated_event -= ChestWasCreated_handler;
            }

            if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
            {
                wqLocalSingletonBehaviour<EnemyManager>.I.chestDestoyed -= Next;
            }
        }

        public override void Launch()
        {
            // Mode 1 of the selected profile entry starts at index 0 with the chest wait; any
            // other mode sets -1 before base.Launch.
            if(PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentMode == 1)
            {
                curTutorialIndex = 0;

                WaitChest();
            }
            else
            {
                curTutorialIndex = -1;
                base.Launch();

            }
        }

        protected override void HideCurrent()
        {
            base.HideCurrent();
            // Every hide also switches off the UI blocker that ChestWasCreated_handler switched
            // on.
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        }

        void ChestWasCreated_handler(Chest chest)
        {
            chestWasCreatedHandlerCalled = true;
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
            wqLocalSingletonBehaviour<EnemyManager>.I.chestCreated_event -= ChestWasCreated_handler;

            arrow.gameObject.SetActive(true);
            tip.gameObject.SetActive(true);
            arrow.parent = chest.transform;
            // Offset (0, 200, 90) is in the chest's local space, so the arrow follows the chest.
            arrow.localPosition = new Vector3(0, 200, 90);

            StartCoroutine(Waiter());
        }

        IEnumerator Waiter()
        {
            yield return new WaitForSeconds(2);
            Next();
        }

        private void OnTip_clicked(tk2dUIItem btn)
        {
            // Reparents the arrow back under the tip so it stops following the chest.
            arrow.parent = tip.transform;
            ObjButton_Clicked(btn);
            Next();
        }
    }
}
