/*
 * Settings window for sound and music volume and mute, fullscreen and system cursor. OnStartShow
 * snapshots the current values and syncs the buttons and sliders. Each slider, toggle or button
 * writes straight into Player, so changes apply live. Decline writes the snapshot back and saves,
 * while OK only saves. Both then close the window on the map or main menu, or return to the pause
 * panel during play.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine
{
	public class SettingsPanel : wqWindowCustomClip
	{
		public tk2dSpriteButton soundButton;
		public tk2dSpriteButton musicButton;
		
		public tk2dUIScrollbar soundSlider;
		public tk2dUIScrollbar musicSlider;

		public tk2dUIToggleButton fullScreenToggle;
		public tk2dUIToggleButton systemCursorToggle;

		public UnityEvent m_ShowCreditsEvent;
		
		/// <summary>
		/// Values captured on show and restored by Decline.
		/// </summary>
		int soundVolumeCachedValue;
		int musicVolumeCachedValue;
        bool fullscreenCachedValue;
        bool systemCursorCachedValue;
		
		protected override void OnStartShow()
		{
			base.OnStartShow();

			// On Android and iOS the fullscreen and cursor toggles are hidden and their values are
			// not captured.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				fullScreenToggle.gameObject.SetActive(false);
				systemCursorToggle.gameObject.SetActive(false);
			}
			else
			{
				fullscreenCachedValue = Player.Instance.Fullscreen;
				fullScreenToggle.IsOn = fullscreenCachedValue;
                systemCursorCachedValue = Player.Instance.SystemCursor;
                systemCursorToggle.IsOn = systemCursorCachedValue;
			}
			
			soundVolumeCachedValue = Player.Instance.SoundVolume;
			musicVolumeCachedValue = Player.Instance.MusicVolume;
					
			UpdateIcons(true);
			UpdateIcons(false);
			
			UpdateScrollbars(true);
			UpdateScrollbars(false);					
		}
		
		public void OnSliderSound_ValueChanged(tk2dUIScrollbar soundScrollbar)
		{
			// The slider runs from 0 to 1 and the volume from 0 to 100, so 0.374 becomes 37.
			Player.Instance.SoundVolume = Mathf.RoundToInt(soundScrollbar.Value * 100);
			
			UpdateIcons(true);
		}
		
		public void OnSliderMusic_ValueChanged(tk2dUIScrollbar musicScrollbar)
		{
			Player.Instance.MusicVolume = Mathf.RoundToInt(musicScrollbar.Value * 100);

			UpdateIcons(false);
		}
		
		public void OnToggleFullscreen_Toggle(tk2dUIToggleButton fullscreenToggleButton)
		{
			Player.Instance.Fullscreen = fullscreenToggleButton.IsOn;
		}

        public void OnToggleSystemCursor_Changed(tk2dUIToggleButton systemCursorToggleButton)
        {
            Player.Instance.SystemCursor = systemCursorToggleButton.IsOn;
            // A null texture restores the system cursor. Otherwise the project cursor texture is
            // applied with its hotspot at the top-left corner.
            if (Player.Instance.SystemCursor)
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(ProjectSettings.I.cursorTexture, Vector2.zero, CursorMode.Auto);
            }
        }
		
		public void OnButtonSound_Clicked()
		{
			// Mute flips a flag held apart from the volume, then the button icon and slider are
			// redrawn from Player.
			Player.Instance.IsMuteSound = !Player.Instance.IsMuteSound;
						
			UpdateIcons(true);
			UpdateScrollbars(true);
		}

		public void OnButtonMusic_Clicked()
		{
			Player.Instance.IsMuteMusic = !Player.Instance.IsMuteMusic;
						
			UpdateIcons(false);
			UpdateScrollbars(false);			
		}
		
		public void OnButtonDecline_Clicked()
		{
			Player.Instance.SoundVolume = soundVolumeCachedValue;
			Player.Instance.MusicVolume = musicVolumeCachedValue;
			Player.Instance.Fullscreen = fullscreenCachedValue;
			// The cursor is restored through its toggle and change handler, so the cursor texture
			// is reapplied, not just the flag.
			systemCursorToggle.IsOn = systemCursorCachedValue;
			OnToggleSystemCursor_Changed(systemCursorToggle);
			
			Player.Instance.Save();
			
			// The scene name decides where to go. A scene whose name contains MetaMap, or is
			// exactly MainMenu, only hides the window; other scenes return to the pause panel.
			if(Application.loadedLevelName.Contains("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
			{
				wqSingleWindowManager.Instance.wndManager.HideWnd(this,true);	
			}
			else
			{
				wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel",true,Constants.SCREENS_CACHING,true);	
			}
		}

		public void OnButtonOk_Clicked()
		{
			Player.Instance.Save();
			
			if(Application.loadedLevelName.Contains("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
			{
				wqSingleWindowManager.Instance.wndManager.HideWnd(this,true);			
			}
			else
			{
				wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel",true,Constants.SCREENS_CACHING,true);			
			}
		}

		public void OnButtonCredits_Clicked()
		{
			// Hides this window first, then raises the event that opens the credits.
			wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
			m_ShowCreditsEvent.Invoke();
		}

		public void OnButtonTOU_Clicked()
		{
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("TermsOfUsePanel",true,Constants.SCREENS_CACHING,true);
		}
		
		public void OnButtonMode_Clicked()
		{
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ModePanel",true,Constants.SCREENS_CACHING,true);
		}

		void UpdateScrollbars(bool Sound)
		{
			if(Sound)
			{
				// Converts the stored 0–100 volume back to slider range, so 37 gives 0.37.
				soundSlider.Value = (float)(Player.Instance.SoundVolume) / 100.0f;
			}
			else
			{
				musicSlider.Value = (float)(Player.Instance.MusicVolume) / 100.0f;
			}
		}

		void UpdateIcons(bool Sound)
		{
			if(Sound)
			{
				// A muted channel shows its button pressed; an unmuted one shows it normal.
				soundButton.ButtonState = (Player.Instance.IsMuteSound) 
										? tk2dSpriteButton.eButtonState.Pressed
										: tk2dSpriteButton.eButtonState.Normal;
			}
			else
			{
				musicButton.ButtonState = (Player.Instance.IsMuteMusic) 
										? tk2dSpriteButton.eButtonState.Pressed
										: tk2dSpriteButton.eButtonState.Normal;
			}
		}
	}
}
