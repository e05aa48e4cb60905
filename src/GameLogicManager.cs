/*
 * Turns a click on a map object into a queued action or a refusal. SelectObject sets
 * SelectedObject, which raises event_selectedObjectChanged, and OnSelectedObjectChanged handles
 * it: GetAvailableAction picks the action, GetResourcesAmountForAction prices it, and the code
 * checks resources and a walkable path before it either shows a panel or plays a walk sound and
 * adds the action to ActionsQueueManager. PathExists, CheckIfActionCanBeDone and GetReward serve
 * other callers with the same lookups, and the first two fall back to the current selection when
 * given no object. The class also relays object-created, object-destroyed and level-started
 * events, and it needs the Player and TaskManager singletons to exist by its Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
    {
        /// <summary>
        /// Backing field for the selection. OnLevelStart and HandleTasksCompleted write it
        /// directly, so they clear the selection without raising event_selectedObjectChanged and
        /// queue nothing.
        /// </summary>
        BaseObject selectedObject;

        public BaseObject SelectedObject
        {
            get { return selectedObject; }
            // There is no equality check, so assigning the same object again still raises the
            // event. A second click on an object therefore re-runs the handler, which is how the
            // speed-up toggle below works.
            private set
            {
                selectedObject = value;
                if (event_selectedObjectChanged != null)
                    event_selectedObjectChanged(value);
            }
        }

        public event Action<BaseObject> event_selectedObjectChanged;
        public event Action<BaseObject> event_afterObjectCreated;
        public event Action<BaseObject> event_beforeObjectDestroyed;
        public event Action<int> event_levelStarted;

        /// <summary>
        /// The manager listens to its own selection event only while enabled, so selections made
        /// while it is disabled reach other subscribers but queue no action.
        /// </summary>
        private void OnEnable()
        {
            event_selectedObjectChanged += OnSelectedObjectChanged;
        }

        private void OnDisable()
        {
            event_selectedObjectChanged -= OnSelectedObjectChanged;
        }
		
        /// <summary>
        /// These subscriptions are made in Start rather than Awake, so Player.I and TaskManager.I
        /// must be available by the first frame.
        /// </summary>
        private void Start()
        {
            Player.I.event_resourcesAmountChanged += OnPlayerResourcesAmountChanged;
            TaskManager.I.event_tasksCompleted += HandleTasksCompleted;
        }

        /// <summary>
        /// Clears the selection silently, then announces the player's current level and starts the
        /// game music.
        /// </summary>
        public void OnLevelStart()
        {
            selectedObject = null;
            if (event_levelStarted != null)
                event_levelStarted(Player.I.CurrentLevel);

            AudioManager.I.PlayGameMusic();
        }

        void HandleTasksCompleted()
        {
            selectedObject = null;
        }

        public override void OnDestroy()
        {
            Player.I.event_resourcesAmountChanged -= OnPlayerResourcesAmountChanged;
            event_selectedObjectChanged -= OnSelectedObjectChanged;

            base.OnDestroy();
        }

        void OnPlayerResourcesAmountChanged(ResourcesAmount obj)
        {
        }

        /// <summary>
        /// Handles every selection change. A null object, or one whose uiItem is disabled, only
        /// clears any path highlight. Otherwise the code runs, in order: choose the action, toggle
        /// an already queued one off, re-check that the object is idle, check the cost, check the
        /// path, apply the garden-tree well rule, and finally queue the action.
        /// </summary>
        void OnSelectedObjectChanged(BaseObject obj)
        {
            if (obj != null && obj.uiItem.enabled)
            {
                // Passing true here ignores any action already running on the object, so the
                // toggle check below can still match an action that is busy on it.
                ActionType defaultAction = GetAvailableAction(obj, true);
                // On a production building, every action except an upgrade becomes a speed-up. A
                // building at max level gets Act_None from GetAvailableAction and is therefore
                // sped up.
                if (obj.IsProductionBuilding && defaultAction != ActionType.Act_Obj_Upgrade)
                {
                    defaultAction = ActionType.Act_Obj_SpeedUpProduction;
                }
                //фабрики: если клик по той, у которой активен спидап - убрать со списка действий ускорение.
                if (ActionsQueueManager.I.actionsQueue.Any(a => a.action == defaultAction && a.target == obj))
                {
                    // The same action on the same target is already queued, so this click cancels
                    // it and stops.
                    ActionsQueueManager.I.RemoveAction(defaultAction, obj);
                    return;
                }
                else if (defaultAction != ActionType.Act_Obj_SpeedUpProduction)
                    defaultAction = GetAvailableAction(obj, false);
                // Every action except speed-up was recomputed above with ignoreCurrentAction
                // false, so an object with a non-None currentAction_passive yields Act_None and
                // the click does nothing.
                if (defaultAction != ActionType.Act_None)
                {
                    // The cost is checked before the path, so when both fail the player sees the
                    // resource panel rather than the no-way panel.
                    ResourcesAmount resCost = GetResourcesAmountForAction(defaultAction, obj);
                    if (!Player.I.ResourcesHave.IsEnoughResources(resCost))
                    {
                        AudioManager.I.PlaySound(AudioClipId.sound_no_enough_resources);
                        ActionPanelsManager.I.ShowPanel_NotEnoughResources(obj, resCost);
                    }
                    else if (!PathExists(defaultAction, obj))
                    {
                        ActionPanelsManager.I.ShowPanel_NoWay(obj);
                        // Highlights the paths toward the unreachable object so the player can see
                        // what blocks it.
                        PathesUtility.I.HighlightPathesForObject(obj); 
                    }
                    else if (obj.IsGardenTree)
                    {
                        (obj as GardenTree).treeNum = 1;
                        //игрок кликает на дерево-саженец
                        if ((obj as GardenTree).state == GardenTree.State.sprout)
                        {
                            // Growing a sprout needs at least one water column that is not
                            // destroyed and can be reached by one fireman. Without one, the No
                            // Well panel is shown and nothing is queued.
                            List<WaterColumn> existingWaterColumns = ObjectsManager.I.waterColumnsList.Where(a => !a.isDestroyed).ToList();
                            if (existingWaterColumns.Count == 0 || existingWaterColumns.FirstOrDefault(x => ObjectsManager.I.PathExists(x, new ResourcesAmount() { fireman = 1 })) == null)
                            {
                                ActionPanelsManager.I.ShowPanel_NoWell(obj);
                                return;
                            }
                        }
                        // The sound plays before the action is queued. Both branches do the same
                        // thing; this one only adds the well rule and sets treeNum.
                        CallAudioClipAccordingToObject(obj);
                        ActionsQueueManager.I.AddAction(defaultAction, obj);
                    }
                    else
                    {
                        CallAudioClipAccordingToObject(obj);
                        ActionsQueueManager.I.AddAction(defaultAction, obj);
                        Debug.Log(defaultAction + " " + obj);
                    }
                }

            }
            else
                PathesUtility.I.HighlightPathesForObject(null);
        }

        /// <summary>
        /// Chooses the walk sound from the first non-zero unit count in the cost, checked as
        /// worker, then fireman, then wizard. The cost is worked out for GetAvailableAction's
        /// result, which for a production building may not be the speed-up that was actually
        /// queued.
        /// </summary>
        void CallAudioClipAccordingToObject(BaseObject obj)
        {
            ResourcesAmount cost = GetResourcesAmountForAction(GetAvailableAction(obj, true), obj);
            if (cost.worker != 0)
            {
                AudioManager.I.PlaySound(AudioClipId.sound_worker_start_walk);
            }
            else if (cost.fireman != 0)
            {
                AudioManager.I.PlaySound(AudioClipId.sound_fireman_start_walk);
            }
            else if (cost.wizard != 0)
            {
                AudioManager.I.PlaySound(AudioClipId.sound_druid_start_walk);
            }
        }

        /// <summary>
        /// Goes through the property so that the selection event fires and the click handler runs.
        /// </summary>
        public void SelectObject(BaseObject obj)
        {
            SelectedObject = obj;
        }

        public void ResetSelectedObject()
        {
            SelectedObject = null;
        }

        /// <summary>
        /// Only forwards the event. Callers pass a BaseMapObject, which is handed to the BaseObject
        /// subscribers.
        /// </summary>
        public void BeforeObjectDestroyed(BaseMapObject obj)
        {
            if (event_beforeObjectDestroyed != null)
                event_beforeObjectDestroyed(obj);
        }

        public void AfterObjectCreated(BaseMapObject obj)
        {
            if (event_afterObjectCreated != null)
                event_afterObjectCreated(obj);
        }

        /// <summary>
        /// Unlike OnLevelStart, this takes the level number from the caller and neither clears the
        /// selection nor starts music.
        /// </summary>
        public void LevelStarted(int levelNumber)
        {
            if (event_levelStarted != null)
                event_levelStarted(levelNumber);
        }

        /// <summary>
        /// Uses the selection when no object is given and returns false if there is none. Otherwise
        /// only the unit part of the action's cost, from GetWorkersAmountForAction, goes to
        /// ObjectsManager's path search.
        /// </summary>
        public bool PathExists(ActionType action, BaseObject objToWork = null)
        {
            if (objToWork == null)
                objToWork = selectedObject;

            if (objToWork == null)
                return false;

            ResourcesAmount workerAmount = GetWorkersAmountForAction(objToWork, action);
            return ObjectsManager.I.PathExists(objToWork, workerAmount);
        }

        /// <summary>
        /// Gets the full cost and passes it through ResetAllButWorkers before returning it. The
        /// object must not be null here: PathExists checks this first, and with a null object the
        /// cost would be null.
        /// </summary>
        public ResourcesAmount GetWorkersAmountForAction(BaseObject objToWork, ActionType action)
        {
            ResourcesAmount cost = GetResourcesAmountForAction(action, objToWork);
            cost.ResetAllButWorkers();
            return cost;
        }

        /// <summary>
        /// Returns the cost of an action on an object, using the selection when none is given, and
        /// null when there is neither. The branches are tried in order and the first match wins.
        /// For example, Act_Res_Take on a Hall matches the first branch, while Act_Res_Take on any
        /// other object is priced like an obstacle removal. Any combination that matches no branch
        /// gets a new empty ResourcesAmount.
        /// </summary>
        public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj = null)
        {
            if (obj == null)
                obj = selectedObject;

            if (obj == null)
                return null;

            if (obj.IsHall && action == ActionType.Act_Res_Take)
            {
                // Copies the hall's res_from. The object initializer runs after the constructor,
                // so worker is always set to 1 whatever res_from held.
                return new ResourcesAmount((obj as Hall).res_from) { worker = 1 };
            }
            else if (obj.IsProductionBuilding && action == ActionType.Act_Obj_SpeedUpProduction)
            {
                return ObjectsDataManager.I.GetSpeedUpProductionCost();
            }
            else if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)//Добавляем расход в следствии удаления препятствия
            {
                // A kraken has its own removal price. Every other removed or taken object is
                // priced by its ObjectType.
                if (obj.IsKraken)
                {
                    return ObjectsDataManager.I.GetRemoveKrakenCost();
                }
                return ObjectsDataManager.I.GetObstRemoveCost(obj.ObjectType);
            }
            else if (action == ActionType.Act_Obj_Build)
            {
                // Dead trees and towers have special prices, and the other listed types are priced
                // by their own ObjectType. Any other object is treated as a BuildingArea and
                // priced by the type it will become, so it must actually be one.
                if (obj.IsDeadTree)
                {
                    return ObjectsDataManager.I.GetTreeRestoreCost();
                }
                if (obj.IsGardenTree)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsStoneheadge)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsMagicTree)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsWaterColumn)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsBeeHives)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsFishNet)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsTower)
                {
                    return ObjectsDataManager.I.GetSignalTowerBurnCost();
                }
                if (obj.IsWharf)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsPortal)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsAltar)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsStatue)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsCableway)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                if (obj.IsCastle)
                {
                    return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
                }
                ObjectType objtype = (obj as BuildingArea).objToBuild;
                return ObjectsDataManager.I.GetBuildingCost(objtype);
            }
            else if (action == ActionType.Act_Obj_Upgrade)
            {
                if (obj.IsGardenTree)
                {
                    return ObjectsDataManager.I.GetTreeGrowCost();
                }
                else if (obj.IsEpickBuilding)
                {
                }
                else
                {
                    // Priced by type and current level, so the object must be a BaseBuilding.
                    return ObjectsDataManager.I.GetUpgradeCost(obj.ObjectType, (obj as BaseBuilding).level);
                }
            }
            else if (obj.IsGremlin && action == ActionType.Act_Obj_Demolish)
            {
                return ObjectsDataManager.I.GetGremlinKillCost();
            }
            else if (action == ActionType.Act_Obj_Work)
            {
                // Collecting from a finished farm or production building costs exactly one worker.
                return new ResourcesAmount() { worker = 1 };
            }

            return new ResourcesAmount();
        }

        /// <summary>
        /// Returns what an action on an object yields. Unlike the cost lookup there is no fallback
        /// to the selection, so obj must not be null. Hall exchanges return a copy of res_to.
        /// Building on a BuildingArea is rewarded by the type to be built. Gremlins and upgrades
        /// yield an empty amount, and everything else falls through to the data table keyed by type
        /// and action.
        /// </summary>
        public ResourcesAmount GetReward(ActionType action, BaseObject obj)
        {
            if (obj.IsHall && action == ActionType.Act_Res_Take)
            {
                return new ResourcesAmount((obj as Hall).res_to);
            }
            if (obj.IsObstacle && action == ActionType.Act_Obst_Remove)
            {
                return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
            }
            if (obj.IsProductionBuilding || obj.IsFarm)
            {
                if (action == ActionType.Act_Obj_Work)
                {
                    return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
                }
            }
            if (action == ActionType.Act_Obj_Build)
            {
                if (obj.IsHouse)
                {
                    return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
                }
                else if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
                {
                    ObjectType objtypeToBuild = (obj as BuildingArea).objToBuild;
                    return ObjectsDataManager.I.GetReward(objtypeToBuild, action);
                }
            }
            if (obj.IsGremlin)
            {
                return new ResourcesAmount();
            }
            if (action == ActionType.Act_Obj_Upgrade)
            {
                return new ResourcesAmount();
            }
            return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
        }

        /// <summary>
        /// Works out the single action a click on obj should start. When ignoreCurrentAction is
        /// false, any running passive action makes the result Act_None. Otherwise the first
        /// matching category in the chain below decides, and any object that matches none gets
        /// Act_None.
        /// </summary>
        public ActionType GetAvailableAction(BaseObject obj, bool ignoreCurrentAction)
        {
            ActionType action = ActionType.Act_None;
            if (obj.currentAction_passive != ActionType.Act_None && !ignoreCurrentAction)
                return action;

            if (obj.IsObstacle)
                action = ActionType.Act_Obst_Remove;
            else if (obj.IsResource)
                action = ActionType.Act_Res_Take;
            else if (obj.IsBuildingPlace)
                action = ActionType.Act_Obj_Build;
            else if (obj.IsProductionBuilding || obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse)
            {
                // An upgrade needs a level below maxLevel and needs the next ObjectType enum value
                // (ObjectType + 1) to be present in the level, so the order of the enum matters
                // here.
                if ((obj as BaseBuilding).level < (obj as BaseBuilding).maxLevel && LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
                {
                    action = ActionType.Act_Obj_Upgrade;
                }
            }
            else if (obj.IsFarm)
            {
                // A destroyed farm is offered an upgrade action, and a farm whose production has
                // finished is offered collection. A farm that is still producing gets Act_None.
                if ((obj as Farm).isDestroyed)
                {
                    action = ActionType.Act_Obj_Upgrade;
                }
                else if ((obj as Farm).productionCompleted)
                {
                    action = ActionType.Act_Obj_Work;
                }
            }
            else if (obj.IsDeadTree)
            {
                if (!(obj as DeadTree).isRestored)
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsGardenTree)
            {
                // A bed is planted with a build action and a sprout is grown with an upgrade. A
                // tree in any other state gets Act_None.
                GardenTree tree = obj as GardenTree;
                if (tree.state == GardenTree.State.bed)
                {
                    action = ActionType.Act_Obj_Build;
                }
                else if (tree.state == GardenTree.State.sprout)
                {
                    action = ActionType.Act_Obj_Upgrade;
                }
            }
            else if (obj.IsStoneheadge)
            {
                // These landmark types, through Castle below, offer a build action only until
                // their restore or activation flag is set.
                if (!(obj as Stoneheadge).isRestore)
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsMagicTree)
            {
                if (!(obj as MagicTree).isRestore)
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsBeeHives)
            {
                if (!(obj as Beehives).isRestore)
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsFishNet)
            {
                if (!((obj as FishNet).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsTower)
            {
                if (!((obj as Tower).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsWharf)
            {
                if (!((obj as Wharf).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsPortal)
            {
                if (!((obj as Portal).isActivated))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsAltar)
            {
                if (!((obj as Altar).isRestored))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsStatue)
            {
                if (!((obj as Statue).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsCableway)
            {
                if (!((obj as Cableway).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsWaterColumn)
            {
                // Water columns are the reverse case: they can be built only while destroyed.
                if ((obj as WaterColumn).isDestroyed)
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            else if (obj.IsHall)
            {
                // Halls always offer an exchange and gremlins always offer demolition, whatever
                // their state.
                action = ActionType.Act_Res_Take;
            }
            else if (obj.IsGremlin)
            {
                action = ActionType.Act_Obj_Demolish;
            }
            else if (obj.IsCastle)
            {
                if (!((obj as Castle).isRestore))
                {
                    action = ActionType.Act_Obj_Build;
                }
            }
            return action;
        }

        /// <summary>
        /// Uses the selection when no object is given and returns false if there is none. For a
        /// garden tree it applies the reachable-well rule for every action and state, and it shows
        /// the No Well panel as a side effect, even when called from highlighting. It then compares
        /// the action's cost with the player's resources.
        /// </summary>
        public bool CheckIfActionCanBeDone(ActionType action, BaseObject obj = null)
        {
            if (obj == null)
                obj = selectedObject;

            if (obj == null)
                return false;

            if (obj.IsGardenTree)
            {
                List<WaterColumn> existingWaterColumns = ObjectsManager.I.waterColumnsList.Where(a => !a.isDestroyed).ToList();
                if (existingWaterColumns.Count == 0 || existingWaterColumns.FirstOrDefault(x => ObjectsManager.I.PathExists(x, new ResourcesAmount() { fireman = 1 })) == null)
                {
                    ActionPanelsManager.I.ShowPanel_NoWell(obj);
                    return false;
                }
            }
            ResourcesAmount resCost = GetResourcesAmountForAction(action, obj);
            return Player.I.ResourcesHave.IsEnoughResources(resCost);
        }
    }

}
