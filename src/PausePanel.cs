/*
 * Handles the pause window's buttons. Continue closes the window and sets the game time scale back
 * to 1, and guide and settings switch to their own windows. Restart, map and menu each fill the
 * shared GUIPanelsParams with localized texts and callbacks, then open the confirm window. A Yes
 * answer leaves for the chosen destination, and No returns to this pause window.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class PausePanel : wqWindowCustomClip
	{

		public void OnButtonContinue_Click()
		{
			// Closes the window through the single-window manager rather than GameGUIManager's
			// window manager, then resumes play at normal speed.
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1f;
		}

		/// <summary>
		/// All four shared values are written before ChangeWndTo, so the restart prompt and its
		/// handlers are in place when the confirm window opens.
		/// </summary>
		public void OnButtonRestart_Click()
		{
			
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_restart");
			GUIPanelsParams.confirmBody  = LocalizationManager.GetLocalizedString("pause_dlg_confirm_restart");
			GUIPanelsParams.OnConfirmYes = OnRestartConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo  = OnConfirmNo_Clicked;
			
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}

		public void OnButtonGuide_Click()
		{
			Debug.Log("Guide");
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("GuidePanel", true, true, true);
		}

		public void OnButtonSettings_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("SettingsPanel", true, true, true);
		}


		public void OnButtonMap_Clicked()
		{
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_map");
			GUIPanelsParams.confirmBody  = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_map");
			GUIPanelsParams.OnConfirmYes = OnMapConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo  = OnConfirmNo_Clicked;
			
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}

		public void OnButtonMenu_Clicked()
		{
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_menu");
			GUIPanelsParams.confirmBody  = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_menu");
			GUIPanelsParams.OnConfirmYes = OnMenupConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo  = OnConfirmNo_Clicked;
			
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}
		
		public void OnRestartConfirmYes_Clicked()
		{
			// The analytics event name is the restart key with the current level number appended,
			// and it is sent before the level restarts.
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel );
			
			wqLocalSingletonBehaviour<LevelDataManager>.Instance.RestartLevel();
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToGame(true);
		}
		
		public void OnMapConfirmYes_Clicked()
		{
			
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToMetaMap();
		}
		
		public void OnMenupConfirmYes_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToMainMenu();
		}

		/// <summary>
		/// Shared by all three prompts: declining reopens the pause window instead of resuming
		/// play.
		/// </summary>
		public void OnConfirmNo_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("PausePanel", true, true, true);
		}
	}
}
