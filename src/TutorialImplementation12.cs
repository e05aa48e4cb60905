/*
 * Tutorial step that waits for the EnemyManager to create a gremlin, then points an arrow at it,
 * shows a tip and blocks the UI. It advances after two seconds or when the tip is clicked, and a
 * destroyed gremlin also advances the tutorial. Launch hides the arrow and tip, unblocks the UI
 * and unpauses any TimerPanel found in the scene.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation12 : TutorialImplementation
    {

        /// <summary>
        /// Set once the creation handler has run; that handler removes its own subscription, so
        /// OnDisable skips that removal.
        /// </summary>
        bool gremlinWasCreatedHandlerCalled;
        [SerializeField]
        Transform arrow;
        [SerializeField]
        Transform tip;

        void OnEnable()
        {
            gremlinWasCreatedHandlerCalled = false;

            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event += GremlinWasCreated_handler;
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasDestroied_event += Next;
        }

        void OnDisable()
        {
            // The Inited checks keep teardown from unsubscribing when the EnemyManager singleton
            // reports it is not inited.
            if (!gremlinWasCreatedHandlerCalled && wqLocalSingletonBehaviour<EnemyManager>.Inited)
            {
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event -= GremlinWasCreated_handler;
            }

            if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
            {
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasDestroied_event -= Next;
            }
        }

        public override void Launch()
        {
            base.Launch();
            arrow.gameObject.SetActive(false);
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
            tip.gameObject.SetActive(false);
            var timer = FindObjectOfType<TimerPanel>();
            if (timer)
            {
                timer.PauseTimer = false;
            }
        }

        protected override void HideCurrent()
        {
            base.HideCurrent();
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        }

        void GremlinWasCreated_handler(Gremlin gremlin)
        {
            gremlinWasCreatedHandlerCalled = true;
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event -= GremlinWasCreated_handler;

            arrow.gameObject.SetActive(true);
            tip.gameObject.SetActive(true);
            // Parenting to the gremlin makes the arrow follow it, and the offset (0, 200, 90) is
            // applied relative to the gremlin.
            arrow.parent = gremlin.transform;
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
            // Moves the arrow back under the tip so it no longer follows the gremlin.
            arrow.parent = tip.transform;
            ObjButton_Clicked(btn);
            Next();
        }
    }
}
