/*
 * Drives the in-level interface. Start hides the scene behind a black overlay that fades out
 * before the start panel appears, and it subscribes FinishLevel to the task manager's completion
 * event. FinishLevel records the result, freezes game time, blocks input and runs a coroutine that
 * waits for effects before opening the finish panel. Each exit (MoveToGame, MoveToMetaMap,
 * MoveToMainMenu) hides all windows and runs IE_FadeOut, which fades to black, picks the next
 * scene and loads it. OnEnable and OnDisable keep the tutorial toggle button in step with the
 * player's tutorial setting.
 */
using UnityEngine;
using System.Collections;
 
using System;

namespace TimeManagerEngine
{
	public class GameGUIManager : wqLocalSingletonBehaviour<GameGUIManager> 
	{
		public wqWindowManager windowManager = null;

		[SerializeField]
		private Animation bottomPanelAnim;
		[SerializeField]
		private Animation resourcesPanelAnim;
		[SerializeField]
		private Animation timerPanelAnim;

		[SerializeField]
		private tk2dSprite shadowScene;

		[SerializeField]
		private GameObject uiBlocker;

		[SerializeField]
		private GameObject changeTutorialEnabledButton;
		[SerializeField]
		private tk2dTextMesh changeTutorialEnabledLabel;
		
		
		void Start()
		{
			// The pinch-zoom camera is assumed to exist in the scene; it is switched off for the
			// level.
			priritor_Kit.PinchToZoomCamera2DTK ptzcam = FindObjectOfType<priritor_Kit.PinchToZoomCamera2DTK>();
			ptzcam.enabled = false;

			wqLocalSingletonBehaviour<TaskManager>.Instance.event_tasksCompleted += FinishLevel;
			StartCoroutine(IE_FadeIn());
		}

		void OnEnable()
		{
			// Refreshes before subscribing so the button is right even if no change event fires.
			UpdateChangeTutorialButton();
			Player.I.event_tutorial_enabled_changed += UpdateChangeTutorialButton;
		}

		void OnDisable()
		{
			// Paired with the subscription in OnEnable so that re-enabling never adds a second
			// handler.
			Player.I.event_tutorial_enabled_changed -= UpdateChangeTutorialButton;
		}

		void UpdateChangeTutorialButton()
		{
			changeTutorialEnabledLabel.text = Player.I.TutorialEnabled ? TimeManagerEngine.LocalizationManager.GetLocalizedString("game_btn_disable_tutorial") : TimeManagerEngine.LocalizationManager.GetLocalizedString("game_btn_enable_tutorial");
			// The button stays visible only when the tutorial manager has a tutorial for the
			// current level.
			changeTutorialEnabledButton.SetActive(wqLocalSingletonBehaviour<TutorialsManager>.I.HasImplementationForLevel(Player.I.CurrentLevel));
		}

		public void OpenPausePanel()
		{
			windowManager.ShowWnd("PausePanel", true, false, true);

			// Game time is frozen while the pause panel is open.
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0f;
		}

		public void OpenFinishPanel()
		{
			windowManager.ShowWnd ("FinishPanel", true, false, true);

			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0f;
		}

		/// <summary>
		/// isRestart only matters for mode 0: true reloads the current scene, false moves on to the
		/// next scene chosen in IE_FadeOut.
		/// </summary>
		public void MoveToGame(bool isRestart = true)
		{
			windowManager.HideAll();
			StartCoroutine (IE_FadeOut (0, isRestart));
		}

		public void MoveToMetaMap()
		{
			windowManager.HideAll();
			StartCoroutine (IE_FadeOut (1));
		}

		public void MoveToMainMenu()
		{
			windowManager.HideAll();
			StartCoroutine (IE_FadeOut (2));
		}
		
		public void ShowGamePanel()
		{
			StartCoroutine (IE_ShowingGamePanels());
		}

		public void FinishLevel()
		{ 
			// Unsubscribing first means a repeated completion event cannot record the result or
			// start the finish sequence twice.
			wqLocalSingletonBehaviour<TaskManager>.Instance.event_tasksCompleted -= FinishLevel;

			// levelStars is zero-based while CurrentLevel starts at 1, so level 3 uses slot 2. The
			// stored star count only rises, for example best 2 and this run 1 keeps 2.
			Player.Instance.levelStars[Player.Instance.CurrentLevel - 1] = Mathf.Max(Player.Instance.levelStars[Player.Instance.CurrentLevel - 1], Player.Instance.currStarsAmount);
			// This assigns the value outright, so finishing level 3 sets the maximum to 4.
			Player.Instance.MaxAvailableLevel = Player.Instance.CurrentLevel + 1;

			Player.Instance.Save ();

			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_mission_completed, 3f);

			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0f;

			UIBlockerSetActive(true);

			changeTutorialEnabledButton.SetActive(false);

			StartCoroutine (IE_FinishLevel());
		}

		#region PRIVATE MEMBERS

		/// <summary>
		/// The UI blocker stays on for the 0.9 s it takes the panels to slide in, then the start
		/// message opens and input is restored.
		/// </summary>
		IEnumerator IE_ShowingGamePanels()
		{
			this.bottomPanelAnim.Play("bottom_panel_show");
			this.resourcesPanelAnim.Play("resource_panel_show");
			this.timerPanelAnim.Play("timer_panel_show");

			UIBlockerSetActive(true);

			yield return new WaitForSeconds(0.9f);

			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ShowWnd("StartMessage", true, false, false);
			UIBlockerSetActive(false);
		}

		public void UIBlockerSetActive(bool val)
		{
			uiBlocker.gameObject.SetActive (val);
		}


		IEnumerator IE_FinishLevel()
		{
			// Polls every 0.1 s until the effect manager allows the level to finish.
			while(!wqLocalSingletonBehaviour<EffectManager>.I.CanFinishLevel()) 
			{
				yield return new WaitForSeconds(0.1f);
			}

			EffectBase eff = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_LevelFinish);

			
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_firework, 1);

			// Waits one frame per check until the level-finish effect stops, then shows the finish
			// panel.
			while(eff.IsPlaying)
			{
				yield return 0;
			}

			OpenFinishPanel ();
		}

		IEnumerator IE_FadeIn()
		{
			Color col = new Color (0f, 0f, 0f, 1f);

			shadowScene.color = col;
			shadowScene.gameObject.SetActive (true);

			// Alpha falls by 1.5 per second, so the fade takes about 0.67 s. The colour is applied
			// before each decrease, so the last frame drawn is still slightly dark before the
			// overlay is hidden.
			while (col.a > 0f) 
			{
				shadowScene.color = col;
				col.a = Mathf.Max (0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}

			shadowScene.gameObject.SetActive (false);

			windowManager.ShowWnd("StartPanel", true, false, true);
		}

		IEnumerator IE_FadeOut(int mode, bool isRestart = true)
		{
			// The level is read before the fade so that every branch below uses the value from the
			// moment the exit began.
			int currLevel = Player.I.CurrentLevel;

			Color col = new Color (0f, 0f, 0f, 0f);

			shadowScene.gameObject.SetActive (true);

			this.bottomPanelAnim.Play("bottom_panel_hide");
			this.resourcesPanelAnim.Play("resource_panel_hide");
			this.timerPanelAnim.Play("timer_panel_hide");

			while (col.a < 1f) 
			{
				shadowScene.color = col;
				// Alpha rises by 2 per second, so the fade to black takes about 0.5 s.
				col.a = Mathf.Min (1f, col.a + 2f * Time.deltaTime);
				yield return 0;
			}

			if (mode == 0) 
			{
				if(isRestart)
				{
					// Restart reloads the current scene directly and skips the Loader scene and
					// the save below.
					Application.LoadLevel(Application.loadedLevel);
					yield break;
				}
				else if(!isRestart && Player.I.comicsShowed[1] == 0 && currLevel == 12)
				{
					Player.I.NextScene = "Comics_upd02";

					Player.I.comicsShowed[1] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[2] == 0 && currLevel == 22)
				{
					Player.I.NextScene = "Comics_upd03";

					Player.I.comicsShowed[2] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[3] == 0 && currLevel == 37)
				{
					Player.I.NextScene = "Comics_upd04";

					Player.I.comicsShowed[3] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[4] == 0 && currLevel == 49)
				{
					Player.I.NextScene = "Comics_upd05";

					Player.I.comicsShowed[4] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[5] == 0 && currLevel == 50)
				{
					Player.I.NextScene = "Comics_upd06";

					Player.I.comicsShowed[5] = 1;
				}
                else if (!isRestart && Player.I.comicsShowed[6] == 0 && currLevel == 60)
                {
                    Player.I.NextScene = "Comics_upd07";

                    Player.I.comicsShowed[6] = 1;
                }
				else if(currLevel >= 50)
				{
					Player.I.NextScene = "MetaMapCE";
				}
				else
				{
					Player.I.NextScene = "MetaMap";
				}

				// Saving here persists the comic flags that were just set.
				Player.I.Save();
			}
			else if(mode == 1)
			{
				// This threshold is strictly greater than 50, while mode 0 uses 50 or more.
				if (currLevel > 50) 
				{
					Player.I.NextScene = "MetaMapCE";
				} 
				else 
				{
					Player.I.NextScene = "MetaMap";
				}
			}
			else
			{
				Player.I.NextScene = "MainMenu";
			}
			// In every non-restart path NextScene is set first and then the Loader scene is
			// loaded.
			Application.LoadLevel ("Loader");
		}

		private void OnChangeTutorialEnabledButton_clicked()
		{
			// Both callbacks are stored in a shared static, so they take effect for whichever
			// confirm panel opens next. Yes flips the setting, which raises the change event that
			// relabels the button.
			GUIPanelsParams.OnConfirmYes = () => 
			{
				Player.I.TutorialEnabled = !Player.I.TutorialEnabled;
				windowManager.HideWnd("ConfirmPanel", true);
			};

			GUIPanelsParams.OnConfirmNo = () => 
			{
				windowManager.HideWnd("ConfirmPanel", true);
			};

			if(Player.I.TutorialEnabled)
			{
				GUIPanelsParams.confirmTitle = TimeManagerEngine.LocalizationManager.GetLocalizedString("tutorial_txt_disable_tutorial");
				GUIPanelsParams.confirmBody = TimeManagerEngine.LocalizationManager.GetLocalizedString("tutorial_dlg_disable_tutorial");
			}
			else
			{
				GUIPanelsParams.confirmTitle = TimeManagerEngine.LocalizationManager.GetLocalizedString("tutorial_txt_enable_tutorial");
				GUIPanelsParams.confirmBody = TimeManagerEngine.LocalizationManager.GetLocalizedString("tutorial_dlg_enable_tutorial");
			}

			windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}

		#endregion

		

		

		
	}
}
