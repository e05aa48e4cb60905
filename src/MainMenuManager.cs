/*
 * Runs the main menu scene. On start it hides controls that the platform or project settings rule
 * out, plays the menu music and fades a black shadow sprite away. The button handlers open panels
 * through windowManager. Leaving the scene always goes through a fade-out coroutine: it darkens
 * the shadow to full opacity, writes the target scene name into Player.I.NextScene, and only then
 * loads the "Loader" scene. Quitting uses the shared confirm panel, which gets its texts and
 * callbacks from static GUIPanelsParams fields that are set just before it opens.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

namespace TimeManagerEngine
{
    public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
    {
        public wqWindowManager windowManager;
        [SerializeField] Animation bottomPanelAnim;
        [SerializeField] tk2dSprite shadowScene;
        [SerializeField] GameObject exitButton;
        [SerializeField] GameObject trophyButton;
        [SerializeField] GameObject welcomeLabel;
        [SerializeField] GameObject profilesButton;
        [SerializeField] GameObject gameNameText;

        enum ExtraType
        {
            ConceptArts,
            Musics,
            Guides,
        }

        void Start()
        {
            // On Android and iOS the exit, welcome and profiles controls are hidden, and FadeIn
            // creates a default player instead of asking for a name.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                exitButton.SetActive(false);
                welcomeLabel.SetActive(false);
                profilesButton.SetActive(false);
            }

            StartCoroutine(FadeIn());
            wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);

            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled == false)
            {
                trophyButton.SetActive(false);
            }

            // gameNameText is optional; Unity's implicit bool check skips it when it is unassigned
            // or destroyed.
            if (gameNameText)
            {
                gameNameText.SetActive(wqGlobalSingletonBehaviour<ProjectSettings>.I.showLocalizedGameName);
            }
        }

        public void OpenPlayerPanel()
        {
            windowManager.ShowWnd("PlayersPanel", true, false, true);
        }

        public void OpenExtrasPanel()
        {
            windowManager.ShowWnd("ExtrasPanel", true, false, true);
        }

        public void OpenExtrasArtScene()
        {
            OpenExtraScene(ExtraType.ConceptArts);
        }

        public void OpenExtrasMusicScene()
        {
            OpenExtraScene(ExtraType.Musics);
        }

        public void OpenExtrasGuideScene()
        {
            OpenExtraScene(ExtraType.Guides);
        }

        /// <summary>
        /// All three extras buttons share one fade coroutine, and the enum value chooses the scene
        /// name only after the fade has finished.
        /// </summary>
        void OpenExtraScene(ExtraType extraType)
        {
            StartCoroutine(ExtrasFadeOut(extraType));
        }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false, true);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false, true);
        }

        public void MoveToMap()
        {
            // Panels are hidden before the fade starts, so none stays drawn over the darkening
            // shadow.
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0)); //int mode - это временная переменная для этой сцены
        }

        public void OnButtonQuit_Click()
        {
            // GUIPanelsParams must be filled before ChangeWndTo, because the confirm panel takes
            // its title, body and Yes/No callbacks from these static fields.
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
            GUIPanelsParams.confirmBody  = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");
            GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;
            windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        void OnQuitConfirmYes_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);
            // Progress is saved before Application.Quit; in the editor Quit is ignored, so the
            // menu stays open.
            Player.Instance.Save();
            Application.Quit();
        }

        void OnQuitConfirmNo_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);
        }

        /// <summary>
        /// Alpha starts at 1 and drops by 1.5 per second, so at 60 fps each frame takes off 0.025
        /// and the fade lasts about 0.67 s. Mathf.Max clamps the value at 0 so the loop ends, and
        /// the sprite is then deactivated rather than drawn at alpha 0.
        /// </summary>
        IEnumerator FadeIn()
        {
            var col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_show");

            while (col.a > 0.0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0.0f, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);

            // After the fade, if no profile is selected, mobile builds add a player named
            // "Player", while other platforms open NewPlayerPanel for a name.
            if (string.IsNullOrEmpty(Player.Instance.SelectedId))
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Player.I.AddPlayer("Player");
                }
                else
                {
                    windowManager.ShowWnd("NewPlayerPanel", true, false, true);
                }
            }
        }

        /// <summary>
        /// Alpha rises by 2 per second from 0, so the fade lasts about 0.5 s, which is 30 frames at
        /// 60 fps. Mathf.Min stops it at exactly 1.
        /// </summary>
        IEnumerator ExtrasFadeOut(ExtraType extraType)
        {
            var col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_hide");
            
            while (col.a < 1.0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
                yield return 0;
            }

            switch (extraType)
            {
                case ExtraType.ConceptArts:
                    Player.I.NextScene = "ExtrasArt"; break;
                case ExtraType.Guides:
                    Player.I.NextScene = "ExtrasGuide"; break;
                case ExtraType.Musics:
                    Player.I.NextScene = "ExtrasMusic"; break;
                default: break;
            }

            // NextScene is assigned before Loader is loaded; the default branch leaves any earlier
            // NextScene value in place.
            Application.LoadLevel("Loader");
        }

        IEnumerator FadeOut(int mode)
        {
            var col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_hide");
            
            while (col.a < 1.0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
                yield return 0;
            }

            // this code need for first comics test
            if (Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0)
            {
                // This branch runs only while the highest level is 1 and the first comic flag is
                // 0. Setting the flag and saving makes the comic play once, and later calls go to
                // MetaMap.
                Player.I.NextScene = "Comics_upd01";
                Player.I.comicsShowed[0] = 1;
                Player.I.Save();
            }
            else
            {
                Player.I.NextScene = "MetaMap";
            }

            Application.LoadLevel("Loader");
        }
    }
}
