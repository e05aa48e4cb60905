/*
 * Grants one-time achievements from gameplay events and queues them for display. When trophies are
 * enabled, DoAwake subscribes handlers to player, object, task, boost and enemy events, and
 * DoDestroy removes them again. The handlers that grant anything end in EarnAchievement, which
 * marks the slot in Player.I.achievements, checks the all-trophies rule and saves. Newly earned
 * types go to earnedList and to showList, which Update drains one entry at a time into the panel
 * whenever the panel is not animating.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager>
    {
        public GameAchievementPanel panel;
        /// <summary>
        /// First-in, first-out queue of types waiting to be shown. EarnAchievement and
        /// CheckAllTrophieEarned fill it, and Update empties it from the front.
        /// </summary>
        private List<AchievementType> showList = new List<AchievementType>();
        /// <summary>
        /// Every type earned while this component lives, in earning order; this class only ever
        /// appends to it.
        /// </summary>
        [HideInInspector]
        public List<AchievementType> earnedList = new List<AchievementType>();

        /// <summary>
        /// Each loop has its own counter field: i in Handleevent_taskChanged, j in
        /// CheckAllTrophieEarned, n in Handleevent_tasksCompleted. The call from the task loop into
        /// EarnAchievement therefore never overwrites i.
        /// </summary>
        int i;
        int j;
        int n;

        int counter;
        int earnedCount;
        #region API
        /// <summary>
        /// Subscribes only when trophies are enabled in ProjectSettings. DoDestroy checks the same
        /// flag, so subscribing and unsubscribing stay paired.
        /// </summary>
        public override void DoAwake()
        {
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;
                wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged += Handleevent_taskChanged;
                wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted += Handleevent_tasksCompleted;
                wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed += Handleevent_boostUsed;
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement += Handleevent_gremlinWasDestroied;
            }
        }

        public override void DoDestroy()
        {
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
                // Each local singleton is touched only while its Inited flag is true. Player.I
                // above is unsubscribed without such a check.
                if (wqLocalSingletonBehaviour<GameLogicManager>.Inited)
                {
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
                }
                if (wqLocalSingletonBehaviour<TaskManager>.Inited)
                {
                    wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged -= Handleevent_taskChanged;
                    wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted -= Handleevent_tasksCompleted;
                }
                if (wqLocalSingletonBehaviour<BoostsManager>.Inited)
                {
                    wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed -= Handleevent_boostUsed;
                }
                if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
                {
                    wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement -= Handleevent_gremlinWasDestroied;
                }
            }
            base.DoDestroy();
        }

        void Update()
        {
            // Shows one queued achievement each time the panel is idle. With three queued, the
            // second appears only after the first animation ends.
            if (showList.Count > 0 && !panel.IsAnimate)
            {
                panel.Show(showList[0]);
                showList.RemoveAt(0);
            }
        }
        #endregion
        #region othermethods
        /// <summary>
        /// Maps three obstacle object types to their achievements; any other type grants nothing.
        /// </summary>
        public void GetAchievement(BaseObject baseObject)
        {
            if (baseObject.ObjectType == ObjectType.Obst_Slepyhead)
                EarnAchievement(AchievementType.Hunter);
            if (baseObject.ObjectType == ObjectType.Obst_Troll)
                EarnAchievement(AchievementType.Fearless);
            if (baseObject.ObjectType == ObjectType.Obst_Kraken)
                EarnAchievement(AchievementType.NatureUnity);
        }
        /// <summary>
        /// Records the type only when its slot is below 1, so a repeat is neither queued nor shown
        /// again. CheckAllTrophieEarned and Save still run on every call.
        /// </summary>
        private void EarnAchievement(AchievementType type)
        {
            if (Player.I.achievements[(int)type] < 1)
            {
                Player.I.achievements[(int)type] = 1;
                showList.Add(type);
                earnedList.Add(type);
            }
            CheckAllTrophieEarned();
            Player.I.Save();
        }
        private void CheckAllTrophieEarned()
        {
            if (Player.I.achievements[(int)AchievementType.AllTrophies] < 1)
            {
                earnedCount = 0;
                // Counts every slot at 1 or above across the whole array. AllTrophies is below 1
                // here, so it never counts toward its own total. For example, 19 earned slots
                // grant it; 18 do not.
                for (j = 0; j < Player.I.achievements.Length; j++)
                {
                    if (Player.I.achievements[j] >= 1)
                        earnedCount++;
                }
                if (earnedCount >= 19)
                {
                    Player.I.achievements[(int)AchievementType.AllTrophies] = 1;
                    showList.Add(AchievementType.AllTrophies);
                    earnedList.Add(AchievementType.AllTrophies);
                }
            }
        }
        #endregion
        #region findevents
        void Handleevent_gremlinWasDestroied()
        {
            EarnAchievement(AchievementType.MusicLover);
        }

        void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
        }

        /// <summary>
        /// The three checks are independent, so an object that matches more than one predicate
        /// grants each matching achievement.
        /// </summary>
        void Handleevent_afterObjectCreated(BaseObject obj)
        {
            if (GameConsts.IsDeadTree(obj.ObjectType) || GameConsts.IsGardenTree(obj.ObjectType))
                EarnAchievement(AchievementType.Gardener);
            if (GameConsts.IsPortal(obj.ObjectType))
                EarnAchievement(AchievementType.Wizard);
            if (GameConsts.IsProductionBuilding(obj.ObjectType))
                EarnAchievement(AchievementType.Builder);
        }

        void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {
            if (GameConsts.IsObstacle(obj.ObjectType))
                EarnAchievement(AchievementType.Sinker);
        }

        void Handleevent_taskChanged()
        {
            // taskType, taskAmount and taskHaveAmount are read as parallel arrays indexed by i. A
            // task counts as done once the held amount reaches the required amount, e.g. 10 of 10.
            for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.I.taskType.Length; i++)
            {
                if (wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] <= wqLocalSingletonBehaviour<TaskManager>.I.taskHaveAmount[i])
                {
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)GameObjectTypes.ObstaclesDestroyedForResources)
                        EarnAchievement(AchievementType.Architect);
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)GameObjectTypes.SavedWorkers)
                        EarnAchievement(AchievementType.Lifeguard);
                    // Wizard can also come from portal creation; EarnAchievement ignores a second
                    // grant.
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)GameObjectTypes.ObstaclesDestroyedByMagic)
                        EarnAchievement(AchievementType.Wizard);
                    // The restore_tree task grants a seed achievement only on level 6 or level 12.
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.restore_tree && Player.I.CurrentLevel == 6)
                        EarnAchievement(AchievementType.FirstSeed);
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.restore_tree && Player.I.CurrentLevel == 12)
                        EarnAchievement(AchievementType.SecondSeed);
                }
            }
        }
        void Handleevent_tasksCompleted()
        {
            counter = 0;
            // Counts levels with at least 3 stars in levelStars slots 0 to 48. The slot for
            // CurrentLevel - 1 is skipped and the current run's currStarsAmount is used instead.
            // On level 4, slot 3 is ignored and counts only if currStarsAmount >= 3.
            for (n = 0; n < 49; n++)
            {
                if (n == Player.I.CurrentLevel - 1)
                    continue;
                if (Player.I.levelStars[n] >= 3)
                    counter += 1;
            }
            // The current run is added only below level 50.
            if (Player.I.CurrentLevel < 50 && Player.I.currStarsAmount >= 3)
                counter += 1;
            // Each threshold is checked separately, so a counter of 15 calls for both Expert01 and
            // Expert02. Any achievement already earned is a no-op.
            if (counter >= 5)
            {
                EarnAchievement(AchievementType.Expert01);
            }
            if (counter >= 15)
            {
                EarnAchievement(AchievementType.Expert02);
            }
            if (counter >= 49)
            {
                EarnAchievement(AchievementType.Expert03);
            }
            if (Player.I.CurrentLevel >= 50)
                EarnAchievement(AchievementType.FathersDaughter);
        }

        void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            // None and unlisted boost types grant nothing.
            switch (boostType)
            {
                case BoostsManager.BoostType.None:
                    break;
                case BoostsManager.BoostType.FreezeTime:
                    EarnAchievement(AchievementType.TimeMasters); 
                    break;
                case BoostsManager.BoostType.MovementSpeed:
                    EarnAchievement(AchievementType.Pupil);
                    break;
                case BoostsManager.BoostType.WorkSpeed:
                    EarnAchievement(AchievementType.Boatman);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
