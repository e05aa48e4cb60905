/*
 * Lets a map object take workers, time their work and show feedback for it: hover info, a progress
 * panel and effects. Workers claim WorkPoints; each arrival goes through WorkerArrived, which
 * starts the work animation, the managers' work handling and the panel once every needed worker is
 * in place. WorkFinished runs once per leaving worker, and only the last arrived worker triggers
 * the shared cleanup. The static workPanels list is shared by every map object so that panels of
 * different objects can be pushed apart. WorkPoint records who holds a point and whether that
 * worker has arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace TimeManagerEngine
{
    public class BaseMapObject : BaseObject
    {
        [Header("BaseMapObject Fields")]
		public List<WorkPoint> workPoints;

		public BuildingAnimation workAnim;

		protected bool isNeedShowInfo;
		protected bool isInfoShowed;
        /// <summary>
        /// Seconds the pointer must stay over the object, counted in game time, before the info
        /// panel opens.
        /// </summary>
        protected float showInfoDelay = .5f;
        protected float currShowInfoDelay;

        public int neededWorkers { get; set; }

        public event System.Action workFinished_event;

        private WorkPanel currWorkPanel;

        private bool m_IsInTaskQueue;
        public bool IsInTaskQueue { get { return m_IsInTaskQueue; } }

        private bool highlightIsInProgress;
        private Vector3 highlightStartScale;

        protected EffectBase effect;
        /// <summary>
        /// Points whose workers have arrived. Their average position places the work panel, and the
        /// list is cleared when the work ends.
        /// </summary>
        private List<WorkPoint> arrivedPoints = new List<WorkPoint>();      //  Список точек, занятых работниками
        protected Vector3 effectPos = Vector3.zero;
        
        /// <summary>
        /// False while neededWorkers is 0, so an object that needs no workers never counts as fully
        /// staffed. It is true only when the number of arrived points equals neededWorkers exactly.
        /// </summary>
        public bool IsAllWorkersArrived { get { return neededWorkers != 0 && workPoints.Count(a => a.isWorkerArrived) == neededWorkers; } }

        //- Public Methods -----
        public override void Init (ObjectType objType)
        {
            base.Init(objType);
            
            // workPanels is static, so entries can be left behind by other objects. Unity objects
            // that were already destroyed compare equal to null and are dropped here too.
            workPanels.RemoveAll(panel => panel == null);
        }

		public override WorkPoint GetClosestFreeWorkPoint (Vector3 workerPosition)
		{
			// Passes a nearer-than test on squared distances to SortBy, which avoids square roots
			// and orders points the same way plain distance would. It then takes the first free
			// point, or null when every point is occupied.
			return
				workPoints
				.SortBy((a, b) => Vector3.SqrMagnitude(a.visualPoint.position - workerPosition).CompareTo(Vector3.SqrMagnitude(b.visualPoint.position - workerPosition)) < 0)
				.FirstOrDefault(a => a.IsFree);
		}
        
        //- MonoBehaviour Methods -----
        void OnEnable ()
        {
            uiItem.OnClick += HandleOnClick;
            uiItem.OnHoverOver += HandleOnHoverOver;
            uiItem.OnHoverOut += HandleOnHoverOut;
        }
        void OnDisable ()
        {
            uiItem.OnClick -= HandleOnClick;
            uiItem.OnHoverOver -= HandleOnHoverOver;
            uiItem.OnHoverOut -= HandleOnHoverOut;	
            // A coroutine stops when the object is disabled, so a highlight cut short mid-pulse
            // would leave the object scaled up. The saved scale is put back here.
            if (highlightIsInProgress)
            {
                transform.localScale = highlightStartScale;
                highlightIsInProgress = false;
            }
        }

        protected virtual void HandleOnClick ()
        {
			wqLocalSingletonBehaviour<GameLogicManager>.I.SelectObject(this);
			isNeedShowInfo = false;

			// Each click flips the queue flag, so a second click on the same object clears it
			// again.
			m_IsInTaskQueue = !m_IsInTaskQueue;
        }

		void HandleOnHoverOver ()
		{
            // Restarts the delay on every new hover, so the panel needs a full uninterrupted
            // showInfoDelay.
            currShowInfoDelay = 0;
                        
			isNeedShowInfo = true;
		}
        void HandleOnHoverOut ()
        {
            isNeedShowInfo = false;
        }

        protected virtual void Update ()
        {
            // The panel opens only while hovered, once per hover, when the panel manager allows
            // it, and only if the object is not the target of any queued or running action.
            if(isNeedShowInfo
                && isInfoShowed == false
                && wqLocalSingletonBehaviour<ActionPanelsManager>.I.IsCanShowInfo(this)
                && wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsQueue.Any(x => x.target.Equals(this)) == false
                && wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsInProgress.Any(x => x.target.Equals(this)) == false)
            {
                currShowInfoDelay += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                if(currShowInfoDelay >= showInfoDelay)
                {
                    // Halls show their own panel, and every other type goes through the shared
                    // InfoPanelManager. HideInfoPanel makes the same split.
                    if(ObjectType == ObjectType.Obj_Hall)
                    {                            
                        (this as Hall).ShowInfoPanel();
                    }
                    else
                    {
                        wqLocalSingletonBehaviour<InfoPanelManager>.I.ShowInfoPanel(this);						
                    }

                    isInfoShowed = true;
                }
            }
			else if(!isNeedShowInfo && isInfoShowed)
            {
                HideInfoPanel();
            }
        }

        private void HideInfoPanel()
        {
            if(ObjectType == ObjectType.Obj_Hall)
            {                            
                (this as Hall).HideInfoPanel();
            }
            else
            {
                wqLocalSingletonBehaviour<InfoPanelManager>.I.HideInfoPanel();						
            }

            isInfoShowed = false;
            isNeedShowInfo = false;
        }
        
        //- Work methods -----
        
        //  Работник достиг объекта. Если все работники достигли объекта, начинает ход работ
        public void WorkerArrived(Unit worker)
        {
            worker.workPoint.isWorkerArrived = true;
            // The worker is flagged as having an animation only for plain work on an object whose
            // animation has a repeatCount other than -1.
            worker.objectToWorkHaveAnimation = (worker.currentAction == ActionType.Act_Obj_Work && workAnim != null && workAnim.repeatCount != -1);
            // The animation starts only when the last needed worker arrives. The handler is
            // attached on each start and removed again in OnWorkAnimFinished, so one handler
            // exists per run.
            if (workAnim != null && worker.currentAction == ActionType.Act_Obj_Work && IsAllWorkersArrived)
            {
                workAnim.Play();
                workAnim.event_finished += OnWorkAnimFinished;
            }
            arrivedPoints.Add(worker.workPoint);

            if (IsAllWorkersArrived)
            {
                wqLocalSingletonBehaviour<ObjectsManager>.I.HandleWorkStarted(this, currentAction_passive);
                Create_StartWorkEffect();
                var workTimeForAction = GameConsts.GetActionTime(worker.currentAction);             //  Время работы

                // Short actions of 1 second or less get no progress panel. Only the work-started
                // handling and the effect run for them.
                if (workTimeForAction > 1)                                                          //  Если время работы больше 1 секунды
                {
                    Vector3 position = CenterOfPoints(arrivedPoints);                               //  Центр между всеми точками
                    // Starting from the workers' centre point, the panel is raised by the
                    // manager's offset plus 50 units. Quarries, mines and sawmills then replace x
                    // and y with fixed offsets from the object itself.
                    position += wqLocalSingletonBehaviour<ActionPanelsManager>.I.PanelOffset + new Vector3(0, 50f, 0);

                    //  Смещение
                    if (IsQuarry) position = new Vector3(transform.position.x + 70, transform.position.y + 105, position.z);
                    else if (IsMine) position = new Vector3(transform.position.x, transform.position.y + 125, position.z);
                    else if (IsSawmill) position = new Vector3(transform.position.x + 30, transform.position.y + 120, position.z);

                    // The z of the panel container is used so the panel sits at the same depth as
                    // the other panels.
                    position.z = wqLocalSingletonBehaviour<ActionPanelsManager>.I.panelsContainer.transform.position.z;

                    // The panel is reused between work runs when one is still held. A new one is
                    // added to the shared list so overlap checks can see it.
                    if (currWorkPanel == null)
                    {
                        currWorkPanel = Instantiate(wqLocalSingletonBehaviour<ActionPanelsManager>.I.workPanel, position, Quaternion.identity).GetComponent<WorkPanel>();
                        workPanels.Add(currWorkPanel);
                    }
                    else
                    {
                        currWorkPanel.transform.position = position;
                        currWorkPanel.gameObject.SetActive(true);
                    }
                    worker.currWorkPanel = currWorkPanel;
                    currWorkPanel.gameObject.SetActive(true);
                    CheckPanelsIntersection();
                }
            }
        }
        
        private void CheckPanelsIntersection()
        {
            // Only neighbouring entries in list order are compared. For example, panels at y 100
            // and y 130 within 200 units have a gap of 30, which is 50 or less, so the lower one
            // moves up by 40 to y 140.
            if (workPanels.Count < 2) return;

            for (int i = 0; i < workPanels.Count - 1; i++)
            {
                if (Vector3.Distance(workPanels[i].transform.position, workPanels[i + 1].transform.position) <= 200)
                {
                    float difference = Mathf.Abs(Mathf.Abs(workPanels[i].transform.position.y) - Mathf.Abs(workPanels[i + 1].transform.position.y));
                    // Panels already more than 50 units apart vertically are left where they are.
                    if (difference > 50) continue;
                    if (workPanels[i].transform.position.y >= workPanels[i + 1].transform.position.y)
                        workPanels[i].transform.position += new Vector3(0, difference + 10f, 0);
                    else
                        workPanels[i + 1].transform.position += new Vector3(0, difference + 10f, 0);
                }
            }
        }

        //  Работа завершилась
        protected virtual void OnWorkAnimFinished(BuildingAnimation obj)
        {
            // Take all workers away
            workPoints.Where(a => a.CurrentWorker != null).Do(a => a.CurrentWorker.needToStopWork = true);
            // Each worker with a point is flagged to stop, and the handler is removed so a later
            // Play attaches it again without doubling it.
            workAnim.event_finished -= OnWorkAnimFinished;
        }
        
        public virtual void WorkFinished (Unit worker, ActionType action)
        {
            // Shared cleanup runs only when exactly one arrived worker is left and that worker is
            // the one finishing, meaning the last worker out. Earlier workers only free their own
            // point.
            if (workPoints.Count(a => a.CurrentWorker != null && a.isWorkerArrived) == 1)
            {
                if (workPoints.FirstOrDefault(a => a.CurrentWorker != null && a.isWorkerArrived).CurrentWorker == worker)
                {
                    // Resetting neededWorkers to 0 keeps IsAllWorkersArrived false until a new job
                    // sets it.
                    neededWorkers = 0;
                    wqLocalSingletonBehaviour<ObjectsManager>.I.HandleWorkFinished(this, action);
                    uiItem.enabled = true;
                    Create_EndWorkEffect();

                    if(currWorkPanel != null)
                    {
                        currWorkPanel.gameObject.SetActive(false);
                        workPanels.Remove(currWorkPanel);
                        Destroy(currWorkPanel.gameObject);
                        currWorkPanel = null;
                    }
                    arrivedPoints.Clear();
                }
            }
            // The WorkPoint setter also clears isWorkerArrived, which frees the point for
            // GetClosestFreeWorkPoint.
            worker.workPoint.CurrentWorker = null;

            if(isInfoShowed)
            {
                HideInfoPanel();
            }

            if(workFinished_event != null)
            {
                workFinished_event();
            }
        }

        public void SmoothHighlight(float deltaScale = .5f, float time = .5f)
        {
            // A second call during a pulse is ignored, so pulses can't stack scale changes.
            if (highlightIsInProgress) return;

            StartCoroutine(coroutine_SmoothHighlight(deltaScale, time));
        }
        private IEnumerator coroutine_SmoothHighlight(float deltaScale, float time)
        {
            highlightIsInProgress = true;

            Vector3 startScale = transform.localScale;
            highlightStartScale = startScale;

            // With the defaults, time 0.5 gives 50 ticks of 0.01 s and a step of 0.5 / 50 = 0.01
            // per axis. Ticks 1 to 24 grow the object and ticks 25 to 50 shrink it.
            float deltaTime_oneTick = .01f;
            int totalTicksCount = (int)(time / deltaTime_oneTick);
            Vector3 deltaScale_oneTick = new Vector3(deltaScale / totalTicksCount, deltaScale / totalTicksCount, deltaScale / totalTicksCount);

            int passedTicksCount = 0;

            while (passedTicksCount < totalTicksCount)
            {
                passedTicksCount++;

                if (passedTicksCount < totalTicksCount / 2)
                {
                    transform.localScale += deltaScale_oneTick;
                }
                else
                {
                    transform.localScale -= deltaScale_oneTick;
                }

                yield return new WaitForSeconds(deltaTime_oneTick);
            }

            // The loop shrinks for two more ticks than it grows, so the starting scale is set
            // exactly at the end.
            transform.localScale = startScale;

            highlightIsInProgress = false;
        }

        //  Создание эффектов во время исполнения задания
        private void Create_StartWorkEffect()
        {
            // Castles return here before effect is cleared, and Create_EndWorkEffect also skips
            // castles.
            if (ObjectType == ObjectType.Obj_Castle) return;
            effect = null;
            // Trees clear the effect and get none, so no end effect follows for them.
            if (ObjectType == ObjectType.Obj_MagicTree || ObjectType == ObjectType.Obj_GardenTree || ObjectType == ObjectType.Obj_DeadTree) return;
            // && binds tighter than ||, so the stone-to-bridge range check applies only to
            // obstacle removal. Builds, upgrades and epic buildings pass without it.
            if (currentAction_passive == ActionType.Act_Obj_Build || currentAction_passive == ActionType.Act_Obj_Upgrade || currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 && ObjectType <= ObjectType.Obst_Bridge03 || GameConsts.IsEpicBuild(ObjectType))   //  Если строим, улучшаем или убираем препятствие или убираем эпическое сооружение на глобальной карте
            {
                effectPos = transform.position;             //  Позиция эффекта
                effectPos.z -= 40;

                effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingLoop, effectPos);                         //  Создаём эффект
            }
        }
        private void Create_EndWorkEffect()
        {
            // Without a looping start effect there is nothing to finish, so no end effect or sound
            // is made.
            if (effect == null) return;
            if (ObjectType == ObjectType.Obj_Castle) return;
            effect.Stop();                              //  Удаляем эффект циклического строительства
            effect = null;

            effectPos = transform.position;             //  Позиция эффекта
            effectPos.z -= 40;

            // Here wood obstacles and bridges get the dust-closing effect. Stones fall through to
            // the explosion branch only if they lie outside the Wood01 to Bridge03 range.
            if (currentAction_passive == ActionType.Act_Obj_Build || currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Wood01 && ObjectType <= ObjectType.Obst_Bridge03) //  Если строим или убираем препятствие
            {
                wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos);             //  Создаём эффект закрытия пыли
            }
            else if (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 && ObjectType <= ObjectType.Obst_Stone03)        //  Если убираем камни
            {
                wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_Explosion, effectPos);              //  Создаём эффект взрыва
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_explosion);                 //  Проигрываем звук взрыва
            }
            else if (currentAction_passive == ActionType.Act_Obj_Upgrade)     //  Если улучшаем
            {
                wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingLevelUp, effectPos);         //  Создаём эффект улучшения
            }
        }
        
        // Utility functions
        Vector3 CenterOfPoints (List<WorkPoint> points)
        {
            // Averages the world positions of the points. For points at x 0 and x 100, the result
            // has x 50.
            Vector3 result = Vector3.zero;
            float count = 0;
            foreach (var item in points)
            {
                result += item.visualPoint.transform.position;
                count += 1;
            }
            return result / count;
        }

        /// <summary>
        /// Static list shared by every BaseMapObject, holding the open work panels that
        /// CheckPanelsIntersection compares.
        /// </summary>
        private static List<WorkPanel> workPanels = new List<WorkPanel>();
    }

    [System.Serializable]
    public class WorkPoint
    {
        public Transform visualPoint;

        /// <summary>
        /// Held privately so that clearing the worker through the property also clears the arrival
        /// flag.
        /// </summary>
        Unit currentWorker;
        public bool isWorkerArrived;

        public Unit CurrentWorker
        {
            get { return currentWorker; }
            set 
            { 
                currentWorker = value;
                if (currentWorker == null) 
                    isWorkerArrived = false;
            }
        }
        public bool IsFree { get { return currentWorker == null; } }
    }
}
