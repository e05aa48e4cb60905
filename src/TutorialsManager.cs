/*
 * Owns the per-level tutorial. When a level starts with tutorials enabled, it instantiates the
 * prefab whose targetLevel matches the player's current level and parents it under itself. It then
 * waits for game time scale to become 1 before calling Launch. Level-start handling unsubscribes
 * on its first call, so it runs once per manager. Turning the player's tutorial setting on reloads
 * the scene, and turning it off deactivates the current implementation and unblocks the UI.
 */
using System;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
    {

        TutorialImplementation implementation;
        [SerializeField]
        ImplementationPrefabDescription[] implementationsPrefabsDescriptions;
        private bool needToLaunchTutorial;
        public bool NeedToLaunchTutorial
        {
            get { return needToLaunchTutorial; }
            set { needToLaunchTutorial = value; }
        }

        #region Imlementation
        void Awake()
        {
            base.Awake();
            NeedToLaunchTutorial = false;
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_levelStarted += LevelStarted_handler;
        }

        void OnEnable()
        {
            Player.I.event_tutorial_enabled_changed += TutorialEnabledChanged_handler;
        }

        void LevelStarted_handler(int targetLevel)
        {
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_levelStarted -= LevelStarted_handler;

            if (!Player.I.TutorialEnabled)
                return;

            // FirstOrDefault takes the first description matching the level, so later duplicates
            // are ignored. With no match, implementation stays null and no tutorial starts.
            var desc = implementationsPrefabsDescriptions.FirstOrDefault(x => x.targetLevel.Equals(Player.I.CurrentLevel));
            if (desc != null)
            {
                implementation = (Instantiate(desc.targetPrefab) as GameObject).GetComponent<TutorialImplementation>();
                implementation.transform.parent = transform;
                implementation.transform.localPosition = new Vector3(0, 0, 100);

                // Launch waits until the time-scale event reports 1. The flag lets OnDisable drop
                // that subscription if 1 never arrives.
                gameTimeEventAssociated = true;
                wqGlobalSingletonBehaviour<AppTimer>.I.event_GameTimeScaleChanged += GameTimeScaled_handler;
            }
        }

        void TutorialEnabledChanged_handler()
        {
            if (Player.I.TutorialEnabled)
            {
                // Reloading the current scene restarts the level, so a fresh manager can create
                // the tutorial when the level starts.
                Application.LoadLevel(Application.loadedLevelName);
            }
            else
            {
                if (implementation != null)
                {
                    implementation.gameObject.SetActive(false);
                }

                wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
            }
        }

        void OnDisable()
        {
            Player.I.event_tutorial_enabled_changed -= TutorialEnabledChanged_handler;

            if (gameTimeEventAssociated)
            {
                gameTimeEventAssociated = false;
                wqGlobalSingletonBehaviour<AppTimer>.I.event_GameTimeScaleChanged -= GameTimeScaled_handler;
            }
        }

        bool gameTimeEventAssociated;
        void GameTimeScaled_handler(float val)
        {
            // The comparison is exact: a scale such as 0.5 keeps waiting. Once 1 arrives, the
            // handler unsubscribes so Launch runs once.
            if (val.Equals(1f))
            {
                wqGlobalSingletonBehaviour<AppTimer>.I.event_GameTimeScaleChanged -= GameTimeScaled_handler;
                LaunchImplementation();
            }
        }

        void LaunchImplementation()
        {
            // Checked again because the tutorial may have been turned off while waiting for time
            // to resume.
            if (!Player.I.TutorialEnabled)
                return;

            implementation.Launch();
        }
        
        #endregion

        /// <summary>
        /// Uses the same level match as LevelStarted_handler, without checking whether tutorials
        /// are enabled.
        /// </summary>
        public bool HasImplementationForLevel(int level)
        {
            return implementationsPrefabsDescriptions.FirstOrDefault(x => x.targetLevel.Equals(level)) != null;
        }

        [Serializable]
        public class ImplementationPrefabDescription
        {
            public int targetLevel;
            public GameObject targetPrefab;
            public GameObject targePrefabWithTopBanner;
        }
    }
}
