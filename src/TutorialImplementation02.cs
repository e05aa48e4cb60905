/*
 * Runs a tutorial sequence that calls Next when clicks or game events from a House, its first
 * Worker, a BuildingArea and a ProductionBuilding meet each step's condition. Start caches the
 * House and worker. Click handlers then attach to worker-return, building-finish, product-created
 * and house-upgrade events, and each event handler detaches itself before calling Next. The
 * *EventAssociated flags record which subscriptions are live, so OnDestroy removes only those.
 * returnedToHomeCount, shared across handlers, chooses the branch later steps take.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation02 : TutorialImplementation
    
    {
        
        /// <summary>
        /// Shared click counter for OnResourceChain_Clicked and OnResourceButton_Clicked; the
        /// latter hides the current step when it reaches 3, 5 or 7.
        /// </summary>
        int resourcesPicked;
        /// <summary>
        /// Counted separately by HandleRes2Clicked, which acts at the second click.
        /// </summary>
        int resourcedPicked2;
        private House cachedHouse;
        private Worker cachedWorker;
        private BuildingArea cachedBuildingArea;
        private ProductionBuilding cachedProductionBuilding;
        /// <summary>
        /// True while a handler is attached to cachedWorker's events; the click handlers check it
        /// so the return handler is not added twice.
        /// </summary>
        private bool cachedWorkerEventAssociated;
        private bool cachedBuildingAreaEventAssociated;
        private bool productCreatedEventAssociated;
        private bool houseWasUpgradedEventAssociated;
        private bool m_IsNeedToWaitForProduct;
        /// <summary>
        /// Incremented on every worker return; HandleWorkerReturnedHome, OnRemoveObstacle_Clicked
        /// and HandleBuildingAreaWorkFinished branch on its value.
        /// </summary>
        private int returnedToHomeCount;
         

        protected override void Awake()
        {
            base.Awake();
            cachedWorkerEventAssociated = false;
            resourcesPicked = 0;
            resourcedPicked2 = 0;
            returnedToHomeCount = 0;
        }

        IEnumerator Start()
        {
            cachedHouse = null;
            // Polls once per frame until a House exists in the scene, so handlers that use
            // cachedHouse or cachedWorker depend on this loop having ended.
            while(cachedHouse == null)
            {
                yield return null;
                cachedHouse = FindObjectOfType<House>();
            }

            // The as cast gives null if the first entry is not a Worker; BuildingArea is looked up
            // once here and may be null until a raycast click replaces it.
            cachedWorker = cachedHouse.workers[0] as Worker;
            cachedBuildingArea = FindObjectOfType<BuildingArea>();
        }

        void OnDestroy()
        {
            // Each flag gates its removal so only handlers still attached are detached; the null
            // checks cover a destroy before Start has finished.
            if (cachedWorkerEventAssociated && cachedWorker != null)
            {
                cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
                cachedWorker.unitFinishWork_event -= HadleWorkerFinished;
            }

            if (cachedBuildingArea != null && cachedBuildingAreaEventAssociated)
            {
                cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            }

            if (cachedProductionBuilding != null && productCreatedEventAssociated)
            {
                cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            }

            if (cachedHouse != null && houseWasUpgradedEventAssociated)
            {
                cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            }
        }

        private void OnRemoveObstacle_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            // Before three returns home this hides the step and waits for the worker to finish
            // work; from three returns on it calls Next at once.
            if (returnedToHomeCount < 3)
            {
                HideCurrent();
                cachedWorker.unitFinishWork_event += HadleWorkerFinished;
                cachedWorkerEventAssociated = true;
            }
            else
            {
                Next();
            }
        }

        private void HadleWorkerFinished()
        {
            Next();
            // Detaches itself so only the first finish event after the click calls Next.
            cachedWorker.unitFinishWork_event -= HadleWorkerFinished;
            cachedWorkerEventAssociated = false;
        }

        private void HandleWorkerReturnedHome()
        {
            returnedToHomeCount++;
            // At four and six returns the count is kept but the handler stays attached and Next is
            // not called, so the following return is also handled.
            if (returnedToHomeCount == 4)
            {
                return;
            }

            if (returnedToHomeCount == 6)
            {
                return;
            }

            // For other counts, e.g. the first return (count 1), the handler detaches and Next
            // runs unless a product wait is pending; WaitForProduct calls Next itself in that
            // case.
            cachedWorkerEventAssociated = false;
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

            if (!m_IsNeedToWaitForProduct)
            {
                Next();
            }
        }

        void HandleButtonAndHide(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            HideCurrent();
        }

        private void OnResourceChain_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked++;

            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        private void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked++;

            Debug.Log(resourcesPicked);

            // E.g. the third pick (counter 2 to 3) hides the current step; picks made through
            // OnResourceChain_Clicked advance the same counter.
            if (resourcesPicked == 3 || resourcesPicked == 5 || resourcesPicked == 7)
            {
                HideCurrent();
            }  
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        private void OnWorkerHouse_Clicked(tk2dUIItem btn)
        {
            // The first House hit along the button's forward ray replaces cachedHouse; if none is
            // hit, the House found by Start is used.
            var hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward);
            foreach (var hit in hits)
            {
                var house = hit.transform.GetComponent<House>();
                if (house != null)
                {
                    cachedHouse = house;
                    break;
                }
            }

            // No flag tracks this subscription; WorkerHouseUpgradeFinished removes it when the
            // upgrade first finishes.
            cachedHouse.workFinished_event += WorkerHouseUpgradeFinished;

            HandleButtonAndHide(btn);
        }

        private void WorkerHouseUpgradeFinished()
        {
            cachedHouse.workFinished_event -= WorkerHouseUpgradeFinished;
            Next();
        }

        private void OnSawmill_Clicked(tk2dUIItem btn)
        {
            var hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward);
            foreach (var hit in hits)
            {
                var ba = hit.transform.GetComponent<BuildingArea>();

                if (ba != null)
                {
                    cachedBuildingArea = ba;
                    break;
                }
            }

            HandleButtonAndHide(btn);
            cachedBuildingArea.workFinished_event += HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = true;
        }

        private void OnBuildingArea_Clicked(tk2dUIItem btn)
        {
            var hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward);
            foreach (var hit in hits)
            {
                var ba = hit.transform.GetComponent<BuildingArea>();
                if (ba != null)
                {
                    cachedBuildingArea = ba;
                    break;
                }
            }
            Debug.Log("ReturnCount " + returnedToHomeCount);
            HandleButtonAndHide(btn);
            cachedBuildingArea.workFinished_event += HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = true;
            m_IsNeedToWaitForProduct = false;
        }

        private void HandleBuildingAreaWorkFinished()
        {
            cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = false;

            cachedProductionBuilding = FindObjectOfType<ProductionBuilding>();

            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = false;

            // With one or three returns Next is called without waiting for a product; other counts
            // also attach to productCreated so the resource-check coroutine follows.
            if (returnedToHomeCount == 1 || returnedToHomeCount == 3)
            {
                Next();

                return;
            }

            cachedProductionBuilding.productCreated_event += ShowNextWhenFarmCollectedAndWoodProduced;
            productCreatedEventAssociated = true;
            Next();
        }

        private void WaitForEndProduction()
        {
            StartCoroutine(WaitForProduct());
        }

        private IEnumerator WaitForProduct()
        {
            // Without a ProductionBuilding there is nothing to wait for, so the wait flag is
            // cleared and Next is called at once.
            var production = FindObjectOfType<ProductionBuilding>();
            
            if (production == null)
            {
                m_IsNeedToWaitForProduct = false;
                Next();
                yield break;
            }

            while (production.product == null)
            {
                yield return null;
            }


            m_IsNeedToWaitForProduct = false;
            Next();
        }

        private void HandleRes2Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcedPicked2++;

            if (resourcedPicked2 == 2)
            {
                HideCurrent();
                StartCoroutine(WaitAllWorkersArrive());
            }
        }

        private IEnumerator WaitAllWorkersArrive()
        {
            yield return new WaitForSeconds(1);
            // After a one-second delay, a non-null FirstOrDefault result means some worker is
            // still away, so the loop runs until every worker of cachedHouse is home.
            while (cachedHouse.workers.FirstOrDefault(x => !x.isAtHome))
            {
                yield return null;
            }

            Next();
        }

        private void ShowNextWhenFarmCollectedAndWoodProduced()
        {
            cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            StartCoroutine(ShowNextWhenFarmCollectedAndWoodProducedCoroutine());
        }

        private IEnumerator ShowNextWhenFarmCollectedAndWoodProducedCoroutine()
        {
            // Waits, checking once per frame, until food is above 3 and wood above 4.
            while (Player.I.ResourcesHave[ResourceType.Res_Food] <= 3 || Player.I.ResourcesHave[ResourceType.Res_Wood] <= 4)
            {
                yield return null;
            }

            cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            productCreatedEventAssociated = false;
            Next();

            // The house-upgrade handler is attached only after Next, so an upgrade finishing
            // earlier is not counted.
            cachedHouse.workFinished_event += HandleHouseWasUpgradedEvent;
            houseWasUpgradedEventAssociated = true;
        }

        private void HandleHouseWasUpgradedEvent()
        {
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = false;

            cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            houseWasUpgradedEventAssociated = false;

            Next();
        }
    }
}
