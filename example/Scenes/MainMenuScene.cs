/*
 * Builds the main menu scene. A root object holds the window manager and the MainMenuManager,
 * which is wired to the bottom panel's buttons by method name. The menu's windows are then placed
 * under the window manager. The Settings, Window and Toggle helpers here are public, and the map
 * scenes reuse Achievements, Settings, WindowsRoot and BottomPanel. Buttons send their clicks to a
 * target component and method named as a string, so a renamed handler must be renamed here too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The main menu: its manager, buttons and windows.
		static void MainMenu()
		{
			var root = Kit.Obj("MainMenu");
			// The window manager object is made first because the menu manager and every window
			// are attached to it.
			var wndManager = WindowsRoot(root);

			var menu = Kit.Obj("MainMenuManager", root).AddComponent<MainMenuManager>();
			menu.windowManager = wndManager;
			var bottom = BottomPanel(root, menu);
			Kit.Button("ButtonPlay", bottom, menu, "MoveToMap");
			// The manager keeps the button objects for the profiles, trophies and quit buttons.
			// The other buttons are only click targets.
			Kit.Set(menu, "profilesButton", Kit.Button("ButtonProfiles", bottom, menu, "OpenPlayerPanel").gameObject);
			Kit.Button("ButtonExtras", bottom, menu, "OpenExtrasPanel");
			Kit.Set(menu, "trophyButton", Kit.Button("ButtonTrophies", bottom, menu, "OpenAchievementsPanel").gameObject);
			Kit.Button("ButtonSettings", bottom, menu, "OpenSettingsPanel");
			Kit.Set(menu, "exitButton", Kit.Button("ButtonQuit", bottom, menu, "OnButtonQuit_Click").gameObject);
			var gameName = Kit.Text("GameName", root);
			gameName.text = "Time Manager";
			Kit.Set(menu, "gameNameText", gameName.gameObject);

			// The label component is given its text mesh before SetActive(true). If the object
			// starts inactive, WelcomeLabel's Awake and OnEnable therefore run with the label
			// already set.
			var welcome = Kit.Obj("WelcomeLabel", root, false);
			Kit.Set(menu, "welcomeLabel", welcome);
			welcome.AddComponent<WelcomeLabel>().label = Kit.Text("Label", welcome);
			welcome.SetActive(true);
			Kit.Make<CopyrightText>("CopyrightText", root);
			Kit.FillLater(menu);

			// The windows are parented to the window manager's own object, so WindowsRoot's
			// managers can find them by name.
			Windows(wndManager.gameObject, menu, wndManager);
		}

		// The object holding a scene's windows, with the managers that find them by name.
		static wqWindowManager WindowsRoot(GameObject parent)
		{
			var windows = Kit.Obj("Windows", parent);
			var wndManager = windows.AddComponent<wqWindowManager>();
			windows.AddComponent<wqSingleWindowManager>();
			return wndManager;
		}

		// The bottom panel, with the show and hide clips the manager plays.
		static GameObject BottomPanel(GameObject root, Component manager)
		{
			var bottom = Kit.Obj("BottomPanel", root);
			Kit.Set(manager, "bottomPanelAnim", Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide"));
			return bottom;
		}

		// The menu's windows, placed hidden under the window manager.
		static void Windows(GameObject windows, Component menu, wqWindowManager wndManager)
		{
			// Six player slots, Player1 to Player6. Each slot adds its text mesh and its border in
			// the same pass, so index i in playersElements and in elementsBorders is the same
			// slot.
			var players = Window<PlayersPanel>(windows, "PlayersPanel");
			players.playersElements = new List<tk2dTextMesh>();
			players.elementsBorders = new List<GameObject>();
			for (int i = 0; i < 6; i++)
			{
				// The slot is made with no method, and its click message is then set directly.
				// Every slot therefore reports to the panel's single OnPlayerElement_Clicked.
				var element = Kit.Button("Player" + (i + 1), players.gameObject, players, null);
				element.SendMessageOnClickMethodName = "OnPlayerElement_Clicked";
				element.sendMessageTarget = players.gameObject;
				players.playersElements.Add(element.gameObject.AddComponent<tk2dTextMesh>());
				players.elementsBorders.Add(Kit.Obj("Border", element.gameObject));
			}
			Kit.Set(players, "buttonNew", Kit.SpriteButton("ButtonCreate", players.gameObject, players, "OnButtonCreate_Clicked"));
			Kit.Set(players, "buttonDelete", Kit.SpriteButton("ButtonDelete", players.gameObject, players, "OnButtonDelete_Clicked"));
			Kit.Button("ButtonOk", players.gameObject, players, "OnButtonOk_Clicked");

			NewPlayerWindow(windows);

			var extras = Window<ExtrasPanel>(windows, "ExtrasPanel");
			Kit.Set(extras, "cancelButton", Kit.SpriteButton("ButtonCancel", extras.gameObject, extras, "OnButtonCancel_Clicked"));
			// The art, music and guide buttons send to the menu manager, not to the extras panel,
			// because the menu manager's methods open those scenes. Only the cancel button talks
			// to the panel.
			Kit.Set(extras, "extrasArtButton", Kit.SpriteButton("ButtonArt", extras.gameObject, menu, "OpenExtrasArtScene"));
			Kit.Set(extras, "extrasMusicButton", Kit.SpriteButton("ButtonMusic", extras.gameObject, menu, "OpenExtrasMusicScene"));
			Kit.Button("ButtonGuide", extras.gameObject, menu, "OpenExtrasGuideScene", true);

			Achievements(windows);
			// The mode button is kept active here. The map scenes pass false.
			Settings(windows, wndManager, true);

			var confirm = Window<ConfirmPanel>(windows, "ConfirmPanel");
			Kit.Button("ButtonYes", confirm.gameObject, confirm, "OnButtonClick_Yes");
			Kit.Button("ButtonNo", confirm.gameObject, confirm, "OnButtonClick_No");

			var message = Window<MessagePanel>(windows, "MessagePanel");
			Kit.Button("ButtonOk", message.gameObject, message, "OnButtonClick_Ok");
		}

		// The name input for a new player (the main menu's and the first comics').
		static void NewPlayerWindow(GameObject windows)
		{
			var newPlayer = Window<NewPlayerPanel>(windows, "NewPlayerPanel");
			Kit.Set(newPlayer, "cancelButton", Kit.SpriteButton("ButtonCancel", newPlayer.gameObject, newPlayer, "OnButtonCancel_Clicked"));
			Kit.Set(newPlayer, "nameInput", Kit.Obj("NameInput", newPlayer.gameObject).AddComponent<tk2dUITextInput>());
			Kit.Button("ButtonOk", newPlayer.gameObject, newPlayer, "OnButtonOk_Clicked");
		}

		// A window object under the manager, hidden, with its show and hide clips.
		public static T Window<T>(GameObject windows, string name) where T : wqWindowCustomClip
		{
			var go = Kit.Obj(name, windows, false);
			Kit.Anim(go, "Show", "Hide");
			// The component is added after the clips are made and is handed to Kit.FillLater. The
			// typed component is returned, not the GameObject.
			return Kit.FillLater(go.AddComponent<T>());
		}

		/// <summary>
		/// Makes a plain button item with no click target and adds a toggle over it. The toggle,
		/// not the item, sends the named method to the target's object on each change.
		/// </summary>
		public static tk2dUIToggleButton Toggle(string name, GameObject parent, Component target, string method)
		{
			var item = Kit.Button(name, parent, null, null);
			var toggle = item.gameObject.AddComponent<tk2dUIToggleButton>();
			toggle.uiItem = item;
			toggle.sendMessageTarget = target.gameObject;
			toggle.SendMessageOnToggleMethodName = method;
			return toggle;
		}

		/// <summary>
		/// Builds the trophy window. It has one description shared by the panel and every trophy,
		/// and one atlas shared by all trophies. It adds one button per AchievementType value,
		/// which is 20 buttons from Sinker (0) to Fearless (19). Each trophy sends
		/// OnButtonAchievement_Down to its own object on press, not on click.
		/// </summary>
		static void Achievements(GameObject windows)
		{
			var panel = Window<AchievementsPanel>(windows, "AchievementsPanel");
			Kit.Button("ButtonOk", panel.gameObject, panel, "OnButtonOk_Clicked");
			var description = Description(panel.gameObject, true);
			panel.achievementDescription = description;
			var atlas = Kit.Obj("TrophiesAtlas", panel.gameObject).AddComponent<tk2dSpriteCollectionData>();
			foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
			{
				var item = Kit.Button("Trophy_" + type, panel.gameObject, null, null);
				var element = item.gameObject.AddComponent<AchievementElement>();
				element.type = type;
				element.achievementDescription = description;
				element.trophieAtlas = atlas;
				// The trophy sprite is the one already on the button's object, not a new
				// component.
				element.trophieSprite = item.GetComponent<tk2dSprite>();
				item.sendMessageTarget = item.gameObject;
				item.SendMessageOnDownMethodName = "OnButtonAchievement_Down";
			}
		}

		// A trophy's title and text.
		static AchievementDescription Description(GameObject parent, bool shown)
		{
			var description = Kit.Obj("AchievementDescription", parent).AddComponent<AchievementDescription>();
			description.panel = Kit.Obj("Panel", description.gameObject, shown);
			description.titleLabel = Kit.Text("Title", description.panel);
			description.bodyLabel = Kit.Text("Body", description.panel);
			return description;
		}

		// The settings window and the mode, credits and terms-of-use windows it opens. The mode is chosen in the
		// main menu only: ModePanel's OK goes back to the main menu's windows.
		public static void Settings(GameObject windows, wqWindowManager wndManager, bool withMode)
		{
			var settings = Window<SettingsPanel>(windows, "SettingsPanel");
			var go = settings.gameObject;
			settings.soundButton = Kit.SpriteButton("ButtonSound", go, settings, "OnButtonSound_Clicked");
			settings.musicButton = Kit.SpriteButton("ButtonMusic", go, settings, "OnButtonMusic_Clicked");
			settings.soundSlider = Slider("Sound", go, settings, "OnSliderSound_ValueChanged");
			settings.musicSlider = Slider("Music", go, settings, "OnSliderMusic_ValueChanged");
			settings.fullScreenToggle = Toggle("ToggleFullscreen", go, settings, "OnToggleFullscreen_Toggle");
			settings.systemCursorToggle = Toggle("ToggleSystemCursor", go, settings, "OnToggleSystemCursor_Changed");
			settings.m_ShowCreditsEvent = new UnityEngine.Events.UnityEvent();
			// The credits event opens CreditsPanel through the window manager passed in. Each
			// scene that calls Settings therefore opens credits in its own window set.
			settings.m_ShowCreditsEvent.AddListener(() => wndManager.ShowWnd("CreditsPanel", true, Constants.SCREENS_CACHING, true));
			Kit.Button("ButtonOk", go, settings, "OnButtonOk_Clicked");
			Kit.Button("ButtonDecline", go, settings, "OnButtonDecline_Clicked");
			Kit.Button("ButtonCredits", go, settings, "OnButtonCredits_Clicked");
			Kit.Button("ButtonTermsOfUse", go, settings, "OnButtonTOU_Clicked");
			// The mode button is always made. withMode only decides whether it is active.
			Kit.Button("ButtonMode", go, settings, "OnButtonMode_Clicked").gameObject.SetActive(withMode);

			var mode = Window<ModePanel>(windows, "ModePanel");
			// Both mode toggles call the same OnMode_Toggle, and the panel tells them apart
			// through its normalMode and relaxMode fields.
			mode.normalMode = Toggle("ToggleNormal", mode.gameObject, mode, "OnMode_Toggle");
			mode.relaxMode = Toggle("ToggleRelax", mode.gameObject, mode, "OnMode_Toggle");
			Kit.Button("ButtonOk", mode.gameObject, mode, "OnButtonOk_Clicked");

			var credits = Window<CreditsPanel>(windows, "CreditsPanel");
			Kit.Button("ButtonOk", credits.gameObject, credits, "OnButtonOk_Clicked");

			// The terms window has no panel class of its own. Its OK button gets no message
			// target; a C# OnClick handler switches the manager back to SettingsPanel instead.
			var terms = Window<wqWindowCustomClip>(windows, "TermsOfUsePanel");
			Kit.Text("Text", terms.gameObject).text = LocalizationManager.GetLocalizedString("settings_txt_terms_of_use");
			Kit.Button("ButtonOk", terms.gameObject, null, null).OnClick += () => wndManager.ChangeWndTo("SettingsPanel", true, Constants.SCREENS_CACHING, true);
		}

		// A slider with its less and more buttons.
		static tk2dUIScrollbar Slider(string name, GameObject parent, Component target, string method)
		{
			var bar = Kit.Obj("Slider" + name, parent).AddComponent<tk2dUIScrollbar>();
			// The scrollbar's up button is the "Less" button and its down button is the "More"
			// button, for example ButtonSoundLess and ButtonSoundMore for "Sound".
			bar.upButton = Kit.Button("Button" + name + "Less", bar.gameObject, null, null);
			bar.downButton = Kit.Button("Button" + name + "More", bar.gameObject, null, null);
			bar.sendMessageTarget = target.gameObject;
			bar.SendMessageOnScrollMethodName = method;
			return bar;
		}
	}
}
