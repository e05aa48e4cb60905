/*
 * Runs the level map scene: it fades the screen in on start and keeps level spots in sync through
 * the OnMapButtonUpdate event. It shows a loading overlay around buy and restore requests, and the
 * store callbacks OnGetProductsData, OnGameBought and OnRestorePurchases toggle the purchase
 * buttons, unlock levels and fade that overlay out. The MoveTo methods hide all windows and pass a
 * mode number to FadeOut, which picks NextScene and then loads the Loader scene.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
    {
        public wqWindowManager windowManager;
        [SerializeField] Animation bottomPanelAnim;
        [SerializeField] tk2dSprite shadowScene;
        [SerializeField] GameObject trophyButton;
        

        /// <summary>
        /// MapLevelButton moves this marker onto the current level's spot, and UpdateButtons
        /// reactivates it before each broadcast.
        /// </summary>
        public GameObject selectEffect;

        [Header("Panel Buttons")]
        public tk2dSpriteButton m_BuyButton;
        public tk2dTextMesh m_BuyButtonLabel;
        public tk2dSpriteButton m_RestoreButton;
        public tk2dTextMesh m_RestoreButtonLabel;
        public tk2dSpriteButton m_ButtonExtraMap;

        [Header("Loading Animation")]
        public tk2dSprite m_ShadowBack;
        public tk2dSprite m_SpriteAnim;

        /// <summary>
        /// Tint for the purchase labels while the store query has failed.
        /// </summary>
        public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

        void OnEnable()
        {
            m_BuyButton.gameObject.SetActive(false);
            m_RestoreButton.gameObject.SetActive(false);

            // Entering the map always selects the highest unlocked level.
            Player.I.CurrentLevel = Player.I.MaxAvailableLevel;

            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled == false)
            {
                trophyButton.SetActive(false);
            }


            if (m_ButtonExtraMap != null)
            {
                m_ButtonExtraMap.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }

            // The flag is reset on every enable and set to 1 only when more than 50 levels are
            // unlocked. At 51 the extras button is enabled; at 50 it stays disabled.
            PlayerPrefs.SetInt("is_extras_map_opened", 0);

            if (Player.I.MaxAvailableLevel > 50)
            {
                PlayerPrefs.SetInt("is_extras_map_opened", 1);

                if (m_ButtonExtraMap != null)
                {
                    m_ButtonExtraMap.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                }
            }
            
        }

        void Start()
        {
            StartCoroutine(FadeIn());
            wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);
        }

        public delegate void LevelsDataChanged();
        /// <summary>
        /// UpdateButtons raises this event, and each MapLevelButton subscribes to it in its Start.
        /// </summary>
        public event LevelsDataChanged OnMapButtonUpdate;

        public void GetProductData( bool _connected )
        {
        }

        /// <summary>
        /// A successful product query enables Buy and Restore, and a failure greys them out. The
        /// product set is not read.
        /// </summary>
        public void OnGetProductsData( bool _result, System.Collections.Generic.HashSet<string> _products )
        {
            if( _result )
            {
                ActivateButton( true );
            }
            else
            {
                ActivateButton( false );
            }
        }

        public void ActivateButton( bool _activate )
        {
            if( _activate )
            {
                m_BuyButtonLabel.color = Color.white;
                // Commit applies the new color to the text mesh.
                m_BuyButtonLabel.Commit();

                m_RestoreButtonLabel.color = Color.white;
                m_RestoreButtonLabel.Commit();

                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
            else
            {
                m_BuyButtonLabel.color = m_DisabledColor;
                m_BuyButtonLabel.Commit();

                m_RestoreButtonLabel.color = m_DisabledColor;
                m_RestoreButtonLabel.Commit();

                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
        }

        public void OnButtonBuy_Clicked()
        {
            StartCoroutine( ShowLoading() );
        }

        /// <summary>
        /// On success this unlocks levelUnlock[0] through [59]. isGameBought is set after
        /// Player.Save and before PlayerProfile.Save.
        /// </summary>
        public void OnGameBought( bool _result )
        {
            if( _result )
            {
                for( int i = 0; i < 60; ++i )
                {
                    Player.I.levelUnlock[ i ] = 1;
                }
                
                UpdateButtons();
                Player.I.Save();
                Player.I.isGameBought = true;
                PlayerProfile.I.Save();

                m_BuyButton.gameObject.SetActive( false );
                m_RestoreButton.gameObject.SetActive( false );
            }
            else
            {
                Debug.Log( "Game wasn't bought!" );
            }

            // StopAllCoroutines halts ShowLoading, and any other coroutine on this behaviour,
            // before the overlay fades out, so two fades never compete for alpha.
            StopAllCoroutines();
            StartCoroutine( HideLoading() );
        }

        public void OnButtonRestore_Clicked()
        {
            StartCoroutine( ShowLoading() );
        }

        public void OnRestorePurchases( bool _result, System.Collections.Generic.HashSet<string> _products )
        {
            if( _result )
            {
                // Only a product named "BuyFullGame" triggers the unlock; other restored entries
                // are ignored.
                foreach( var item in _products )
                {
                    if( item == "BuyFullGame" )
                    {
                        OnGameBought( true );
                    }
                }
            }

            // If OnGameBought ran, its HideLoading is stopped here and started again, which leaves
            // a single fade running.
            StopAllCoroutines();
            StartCoroutine( HideLoading() );
        }

       
        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false, true);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false, true);
        }

        public void MoveToMainMenu()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0));
        }

        public void MoveToGame()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(1));
        }

        public void MoveToExtraMap()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(2));
        }

        public void MoveToMap()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(3));
        }

        /// <summary>
        /// Shared refresh used by the map spots, the purchase handling and the cheat key to update
        /// every subscribed spot.
        /// </summary>
        public void UpdateButtons()
        {
            if (selectEffect.gameObject.activeSelf == false)
            {
                selectEffect.gameObject.SetActive(true);
            }

            if (OnMapButtonUpdate != null)
            {
                OnMapButtonUpdate();
            }
        }

        void Update()
        {
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isCheatEnabled == false)
            {
                return;
            }
            // Cheat that works only when isCheatEnabled is set: pressing O unlocks every level,
            // gives 3 stars to the first 59 entries and gives 1 star to the rest.
            if (Input.GetKeyDown(KeyCode.O))
            {
                Player.Instance.MaxAvailableLevel = PlayerProfileEntry.LevelsCount;

                for (int i = 0; i < Player.Instance.levelStars.Length; i++)
                {
                    if (i < 59)
                        Player.Instance.levelStars[i] = 3;
                    else
                        Player.Instance.levelStars[i] = 1;
                }

                UpdateButtons();
            }
        }

        IEnumerator FadeIn()
        {
            var col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_show");
            // After a 0.1 s pause, alpha drops by 1.5 per second, so the black cover clears in
            // about two thirds of a second.
            yield return new WaitForSeconds(0.1f);

            while (col.a > 0.0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0.0f, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);
        }

        IEnumerator FadeOut(int mode)
        {
            var col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_hide");

            while (col.a < 1.0f)
            {
                shadowScene.color = col;
                // Alpha rises by 2 per second and reaches full black in about half a second,
                // before the scene name is chosen.
                col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
                yield return 0;
            }
            // Mode 0 is the main menu, 1 the game, 2 the extras map and 3 this map. Other values
            // leave NextScene unchanged.
            if (mode == 0)
            {
                Player.I.NextScene = "MainMenu";
            }
            else if (mode == 1)
            {
                Player.I.NextScene = "Game_temp";
            }
            else if (mode == 2)
            {
                // this code need for first extra comics test
                if (Player.I.MaxAvailableLevel > 50 && Player.I.comicsShowed[5] == 0)
                {
                    // The comics scene plays only once, because comicsShowed[5] is set and saved
                    // and the next visit goes to MetaMapCE.
                    Player.I.NextScene = "Comics_upd06";
                    Player.I.comicsShowed[5] = 1;
                    Player.I.Save();
                }
                else
                {
                    Player.I.NextScene = "MetaMapCE";
                }
            }
            else if (mode == 3)
            {
                Player.I.NextScene = "MetaMap";
            }

            // The current level is reported to analytics before the scene changes.
            AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());

            // The target scene is not loaded directly; the Loader scene is loaded with NextScene
            // already set.
            Application.LoadLevel("Loader");
        }

        IEnumerator ShowLoading()
        {
            float col = 0;

            m_ShadowBack.gameObject.SetActive( true );
            m_SpriteAnim.gameObject.SetActive( true );

            while( col < 1 )
            {
                // The backdrop stays at half the sprite's alpha. After 0.25 s col is 0.5 and the
                // backdrop is 0.25; after half a second they stop at 1 and 0.5.
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                
                col = Mathf.Min( 1f, col + 2.0f * Time.deltaTime );
                yield return 0;
            }
        }

        IEnumerator HideLoading()
        {
            float col = 1f;

            while( col > 0.0f )
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                
                // Fades out at 1.5 per second, about 0.67 s in all, and then deactivates both
                // sprites.
                col = Mathf.Max( 0.0f, col - 1.5f * Time.deltaTime );
                yield return 0;
            }

            m_ShadowBack.gameObject.SetActive( false );
            m_SpriteAnim.gameObject.SetActive( false );
        }
    }
}
