/*
 * Builds the level scene in code: a camera, the scene managers under one "Managers" object, the
 * background and map objects under "Level", and the GUI with its panels and windows. Game_temp
 * drives the build and hands one sprite atlas and the window manager down to the panel and window
 * builders. GamePanels wires the bottom, resource, timer and task panels onto the GameGUIManager
 * it creates. InfoPanels and ActionPanels fill arrays whose slot count - 1 holds a panel for count
 * kinds of needs. GameWindows and FinishWindow attach each window's parts and handlers, and UIText
 * makes the UnityEngine.UI text children.
 */
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The level: its managers, the map objects' prefabs, the game panels and the windows. The level data loads last.
		static void Game_temp()
		{
			var camera = Kit.Obj("Camera");
			camera.AddComponent<tk2dCamera>();
			camera.AddComponent<priritor_Kit.PinchToZoomCamera2DTK>();

			// assetAtlas is read only after GameAssets() has run; this one atlas then goes to the
			// background, the task panel, the info and action panels and the start window.
			GameAssets();
			var atlas = assetAtlas;

			// Every manager is a child of this object; AchievementManager, TutorialsManager and
			// LevelDataManager join it at the end, after the GUI exists.
			var managers = Kit.Obj("Managers");
			Kit.Make<ObjectsDataManager>("ObjectsDataManager", managers);
			Kit.Make<GameLogicManager>("GameLogicManager", managers);
			Kit.Make<ActionsQueueManager>("ActionsQueueManager", managers);
			Kit.Make<PathesUtility>("PathesUtility", managers);
			Kit.Make<BoostsManager>("BoostsManager", managers);
			Kit.Make<EnemyManager>("EnemyManager", managers);
			SpecialManagers(managers);
			Kit.Make<TaskManager>("TaskManager", managers);
			CopyPrefabs(assetEffects, Kit.Obj("EffectManager", managers).AddComponent<EffectManager>());

			var level = Kit.Obj("Level");
			var background = Kit.Obj("Background", level);
			// The Background component gets the atlas and a tk2dSprite on its own object, plus
			// four particle-pack children made with the false flag.
			var back = background.AddComponent<Background>();
			back.backAtlas = atlas;
			back.backSprite = background.AddComponent<tk2dSprite>();
			back.m_ParticlesPack01 = Kit.Obj("ParticlesPack01", background, false);
			back.m_ParticlesPack02 = Kit.Obj("ParticlesPack02", background, false);
			back.m_ParticlesPack03 = Kit.Obj("ParticlesPack03", background, false);
			back.m_ParticlesPack04 = Kit.Obj("ParticlesPack04", background, false);
			Kit.Make<PathGraph>("PathGraph", level);
			// CopyPrefabs with assetObjects runs on the new ObjectsManager before Kit.Fill does;
			// the ground button below then calls this same manager.
			var objects = Kit.Obj("ObjectsManager", level).AddComponent<ObjectsManager>();
			CopyPrefabs(assetObjects, objects);
			Kit.Fill(objects);
			// A click on the ground drops the selection.
			Kit.Button("Ground", background, objects, "OnBGColliderClicked");
			var environment = Kit.Obj("EnvironmentManager", level).AddComponent<EnvironmentManager>();
			environment.baseEnvObjectPrefab = assetEnvironment;
			Kit.Make<ObjectsHighlighter>("ObjectsHighlighter", level);

			var gui = Kit.Obj("GUI");
			// WindowsRoot returns the window manager both calls below use: GamePanels stores it on
			// the GameGUIManager and GameWindows builds the windows under its object.
			var wndManager = WindowsRoot(gui);
			GamePanels(gui, wndManager, atlas);
			GameWindows(wndManager.gameObject, wndManager, atlas);

			// Built after the GUI, since AchievementPanel needs the gui object to put its panel
			// under, and the panel it returns is stored on this manager.
			var trophies = Kit.Obj("AchievementManager", managers).AddComponent<AchievementManager>();
			trophies.panel = AchievementPanel(gui);
			// The TutorialsManager made here goes straight to Tutorials, which sets its list of
			// tutorial prefab descriptions.
			Tutorials(Kit.Make<TutorialsManager>("TutorialsManager", managers));
			Kit.Make<LevelDataManager>("LevelDataManager", managers);
		}

		#region Game panels

		// The bottom panel (pause, tutorial switch, boosts), resources, timer, tasks, hints and the shade of the scene.
		static void GamePanels(GameObject gui, wqWindowManager wndManager, tk2dSpriteCollectionData atlas)
		{
			// This manager collects the references below: some fields are set by name through
			// Kit.Set, windowManager by plain assignment.
			var guiManager = Kit.Obj("GameGUIManager", gui).AddComponent<GameGUIManager>();
			guiManager.windowManager = wndManager;

			var bottom = BottomPanel(gui, guiManager);
			Kit.Button("ButtonPause", bottom, guiManager, "OpenPausePanel");
			// The button's object and a Label text made under it are both stored on the manager.
			var tutorialButton = Kit.Button("ButtonTutorial", bottom, guiManager, "OnChangeTutorialEnabledButton_clicked");
			Kit.Set(guiManager, "changeTutorialEnabledButton", tutorialButton.gameObject);
			Kit.Set(guiManager, "changeTutorialEnabledLabel", Kit.Text("Label", tutorialButton.gameObject));
			BoostItems(bottom);

			var resources = Kit.Obj("ResourcesPanel", gui);
			// Kit.Anim gets both the show and the hide clip name here; the manager keeps the
			// returned animation.
			Kit.Set(guiManager, "resourcesPanelAnim", Kit.Anim(resources, "resource_panel_show", "resource_panel_hide"));
			var have = resources.AddComponent<ResourcesHavePanel>();
			have.valueFood = Kit.Text("Food", resources);
			have.valueWood = Kit.Text("Wood", resources);
			have.valueStone = Kit.Text("Stone", resources);
			have.valueGem = Kit.Text("Gem", resources);

			var timerGo = Kit.Obj("TimerPanel", gui);
			Kit.Set(guiManager, "timerPanelAnim", Kit.Anim(timerGo, "timer_panel_show", "timer_panel_hide"));
			var timer = timerGo.AddComponent<TimerPanel>();
			timer.levelNumber = Kit.Text("LevelNumber", timerGo);
			timer.timeProgress = Kit.Obj("TimeProgress", timerGo).AddComponent<tk2dUIProgressBar>();
			timer.timeProgressFiller = Kit.Obj("Filler", timer.timeProgress.gameObject);
			timer.hideEffect = Particles("HideEffect", timerGo, 0.5f);
			timer.hideEffect.gameObject.SetActive(false);
			// stars and starsAnims are parallel: index i holds Star i+1 and its "star_alert"
			// animation. Stars sit 100 apart, so i = 0, 1, 2 gives x = -100, 0 and 100.
			timer.stars = new GameObject[3];
			timer.starsAnims = new Animation[3];
			for (int i = 0; i < 3; i++)
			{
				timer.stars[i] = Kit.Obj("Star" + (i + 1), timerGo, -100f + 100f * i, 0f);
				timer.starsAnims[i] = Kit.Anim(timer.stars[i], "star_alert");
				// Placeholder art: a star reads "*".
				Kit.Text("Label", timer.stars[i]).text = "*";
			}

			var tasksGo = Kit.Obj("TasksPanel", gui);
			var tasks = tasksGo.AddComponent<TasksPanel>();
			tasks.taskIconsAtlas = atlas;
			// The three arrays are parallel, one entry per slot. Slot i sits at y = -45 * i, so
			// Task1 is at 0 and Task6 at -225; each end effect starts inactive.
			tasks.tasks = new UnityEngine.UI.Text[6];
			tasks.tasksIcons = new tk2dBaseSprite[6];
			tasks.tasksEndEffect = new ParticleSystem[6];
			for (int i = 0; i < 6; i++)
			{
				var slot = Kit.Obj("Task" + (i + 1), tasksGo, 0f, -45f * i);
				tasks.tasks[i] = Kit.Obj("Text", slot).AddComponent<UnityEngine.UI.Text>();
				tasks.tasksIcons[i] = Kit.Obj("Icon", slot).AddComponent<tk2dSprite>();
				tasks.tasksEndEffect[i] = Particles("EndEffect", slot, 1f);
				tasks.tasksEndEffect[i].gameObject.SetActive(false);
			}

			// ShadowScene and UIBlocker are made with the false flag; the manager keeps the sprite
			// of the first and the object of the second.
			var shadow = Kit.Obj("ShadowScene", gui, false);
			Kit.Set(guiManager, "shadowScene", shadow.AddComponent<tk2dSprite>());
			Kit.Set(guiManager, "uiBlocker", Kit.Obj("UIBlocker", gui, false));

			// The hint and action panels get their own roots under gui and are not stored on the
			// GUI manager.
			InfoPanels(gui, atlas);
			ActionPanels(gui, atlas);
		}

		// The hover hints, with one to five kinds of needs (resources and workers).
		static void InfoPanels(GameObject gui, tk2dSpriteCollectionData atlas)
		{
			var go = Kit.Obj("InfoPanels", gui);
			var manager = go.AddComponent<InfoPanelManager>();
			manager.panelsContainer = go.transform;
			// Slot count - 1 holds the panel for count needs: with count = 3, panels[2] gets
			// NeedIcon1 to NeedIcon3 and NeedValue1 to NeedValue3 in two arrays of length 3.
			manager.panels = new InfoPanel[5];
			for (int count = 1; count <= manager.panels.Length; count++)
			{
				var panel = Kit.Obj("InfoPanel" + count, go, false).AddComponent<InfoPanel>();
				panel.textTitle = Kit.Text("Title", panel.gameObject);
				panel.textNeed = Kit.Text("Need", panel.gameObject);
				panel.textGive = Kit.Text("Give", panel.gameObject);
				panel.needGroup = Kit.Obj("NeedGroup", panel.gameObject);
				panel.needIcons = new GameIconView[count];
				panel.needValues = new tk2dTextMesh[count];
				for (int i = 0; i < count; i++)
				{
					panel.needIcons[i] = Icon("NeedIcon" + (i + 1), panel.needGroup, atlas);
					panel.needValues[i] = Kit.Text("NeedValue" + (i + 1), panel.needGroup);
				}
				// Unlike the needs, a panel gives one thing: a single icon and value under
				// GiveGroup.
				panel.giveGroup = Kit.Obj("GiveGroup", panel.gameObject);
				panel.giveIcons = Icon("GiveIcon", panel.giveGroup, atlas);
				panel.giveValues = Kit.Text("GiveValue", panel.giveGroup);
				panel.enoughColor = Color.white;
				panel.notEnoughColor = new Color(1f, 0.2f, 0.2f);
				manager.panels[count - 1] = panel;
			}
		}

		// The panels over a clicked object: no way, no well, not enough resources (one to five kinds), and the work timer prefab.
		static void ActionPanels(GameObject gui, tk2dSpriteCollectionData atlas)
		{
			var go = Kit.Obj("ActionPanels", gui);
			var manager = go.AddComponent<ActionPanelsManager>();
			manager.panelsContainer = go;
			manager.noWayPanel = Kit.Obj("NoWayPanel", go, false);
			Kit.Text("Label", manager.noWayPanel).text = "No way";
			manager.noWellPanel = Kit.Obj("NoWellPanel", go, false);
			Kit.Text("Label", manager.noWellPanel).text = "No well";
			// Same layout as the info panels: noResourcesPanels[count - 1] holds count icon and
			// value pairs, so noResourcesPanels[0] has one pair and noResourcesPanels[4] five.
			manager.noResourcesPanels = new NoResourcesPanel[5];
			for (int count = 1; count <= manager.noResourcesPanels.Length; count++)
			{
				var panel = Kit.Obj("NoResourcesPanel" + count, go, false).AddComponent<NoResourcesPanel>();
				Kit.Text("Label", panel.gameObject).text = "Not enough";
				panel.icon = new GameIconView[count];
				panel.textValue = new tk2dTextMesh[count];
				for (int i = 0; i < count; i++)
				{
					panel.icon[i] = Icon("Icon" + (i + 1), panel.gameObject, atlas);
					panel.textValue[i] = Kit.Text("Value" + (i + 1), panel.gameObject);
				}
				manager.noResourcesPanels[count - 1] = panel;
			}
			// The work panel is not built here; the manager keeps assetWorkPanel itself.
			manager.workPanel = assetWorkPanel;
		}

		// The trophy that slides in when one is earned.
		static GameAchievementPanel AchievementPanel(GameObject gui)
		{
			var go = Kit.Obj("GameAchievementPanel", gui);
			var panel = go.AddComponent<GameAchievementPanel>();
			panel.anim = Kit.Anim(go, "game_achievement_show", "game_achievement_hide");
			// One description object is shared: the panel and its trophy element both reference
			// it.
			var description = Description(go, false);
			panel.achievementDescription = description;
			var trophy = Kit.Obj("Trophy", go).AddComponent<AchievementElement>();
			trophy.achievementDescription = description;
			// This trophies atlas is a new object of its own, apart from the level atlas and from
			// the one FinishWindow makes.
			trophy.trophieAtlas = Kit.Obj("TrophiesAtlas", go).AddComponent<tk2dSpriteCollectionData>();
			trophy.trophieSprite = trophy.gameObject.AddComponent<tk2dSprite>();
			panel.trophieIcon = trophy;
			return panel;
		}

		#endregion

		#region Windows

		static void GameWindows(GameObject windows, wqWindowManager wndManager, tk2dSpriteCollectionData atlas)
		{
			// The windows are filled at once, before their buttons.
			var start = Window<StartPanel>(windows, "StartPanel");
			start.textTitle = Kit.Text("Title", start.gameObject);
			start.startLevelText = UIText("LevelText", start.gameObject);
			start.startPicturesAtlas = atlas;
			start.startPictureSprite = Kit.Obj("Picture", start.gameObject).AddComponent<tk2dSprite>();
			// Six task texts, each a UI Text inside its own Task slot, placed 45 apart downward
			// from y = 0.
			start.tasks = new UnityEngine.UI.Text[6];
			for (int i = 0; i < start.tasks.Length; i++)
			{
				start.tasks[i] = UIText("Text", Kit.Obj("Task" + (i + 1), start.gameObject, 0f, -45f * i));
			}
			Kit.Fill(start);
			Kit.Button("ButtonOk", start.gameObject, start, "OnButtonOk_Click");

			// Kit.Fill returns the window it was given, so the message window is created and
			// filled in one line and then used for its text and button.
			var message = Kit.Fill(Window<StartMessage>(windows, "StartMessage"));
			Kit.Text("Text", message.gameObject).text = "Go!";
			Kit.Button("ButtonOk", message.gameObject, message, "OnButtonOk_Click");

			var pause = Kit.Fill(Window<PausePanel>(windows, "PausePanel"));
			Kit.Button("ButtonContinue", pause.gameObject, pause, "OnButtonContinue_Click");
			Kit.Button("ButtonRestart", pause.gameObject, pause, "OnButtonRestart_Click");
			Kit.Button("ButtonGuide", pause.gameObject, pause, "OnButtonGuide_Click");
			Kit.Button("ButtonSettings", pause.gameObject, pause, "OnButtonSettings_Clicked");
			Kit.Button("ButtonMap", pause.gameObject, pause, "OnButtonMap_Clicked");
			Kit.Button("ButtonMenu", pause.gameObject, pause, "OnButtonMenu_Clicked");

			// FinishWindow and Settings build their windows under the same windows object as the
			// rest.
			FinishWindow(windows);
			Settings(windows, wndManager, false);

			var confirm = Window<ConfirmPanel>(windows, "ConfirmPanel");
			// Kit.Set names the ConfirmPanel fields by string, so these strings have to follow any
			// rename of those fields.
			Kit.Set(confirm, "textTitle", Kit.Text("Title", confirm.gameObject));
			Kit.Set(confirm, "textBody", Kit.Text("Body", confirm.gameObject));
			Kit.Fill(confirm);
			Kit.Button("ButtonYes", confirm.gameObject, confirm, "OnButtonClick_Yes");
			Kit.Button("ButtonNo", confirm.gameObject, confirm, "OnButtonClick_No");

			var guide = Window<GuidePanel>(windows, "GuidePanel");
			var page = guide.gameObject;
			// The guide gets its data from LevelGuides() and its page parts as UnityEngine.UI Text
			// and Image components, not tk2d ones.
			Kit.Set(guide, "_guides", LevelGuides());
			Kit.Set(guide, "_levelNumber", UIText("LevelNumber", page));
			Kit.Set(guide, "_guideText", UIText("GuideText", page));
			Kit.Set(guide, "_guideImage", Kit.Obj("GuideImage", page).AddComponent<UnityEngine.UI.Image>());
			Kit.Set(guide, "_woodCount", UIText("Wood", page));
			Kit.Set(guide, "_stoneCount", UIText("Stone", page));
			Kit.Set(guide, "_foodCount", UIText("Food", page));
			Kit.Set(guide, "_cristallCount", UIText("Gem", page));
			Kit.Fill(guide);
			Kit.Button("ButtonOk", page, guide, "OnButtonOk_Clicked");
		}

		// The finish window: stars, earned trophies, and the buttons for fewer than three stars and for three.
		static void FinishWindow(GameObject windows)
		{
			var finish = Window<FinishPanel>(windows, "FinishPanel");
			var go = finish.gameObject;
			finish.stars = new GameObject[3];
			for (int i = 0; i < finish.stars.Length; i++)
			{
				// Each star is made with the false flag and carries a "*" label.
				finish.stars[i] = Kit.Obj("Star" + (i + 1), go, false);
				Kit.Text("Label", finish.stars[i]).text = "*";
			}
			finish.trophiesGroup = Kit.Obj("Trophies", go);
			// One trophies atlas is shared by all three trophies. Trophy i sits at x = -160 + 160
			// * i, giving -160, 0 and 160.
			var atlas = Kit.Obj("TrophiesAtlas", go).AddComponent<tk2dSpriteCollectionData>();
			finish.trophies = new AchievementElement[3];
			for (int i = 0; i < finish.trophies.Length; i++)
			{
				var trophy = Kit.Obj("Trophy" + (i + 1), finish.trophiesGroup, -160f + 160f * i, 0f).AddComponent<AchievementElement>();
				trophy.trophieAtlas = atlas;
				trophy.trophieSprite = trophy.gameObject.AddComponent<tk2dSprite>();
				finish.trophies[i] = trophy;
			}
			finish.buttonGroupNormal = Kit.Obj("ButtonsNormal", go);
			finish.buttonGroupExpert = Kit.Obj("ButtonsExpert", go);
			Kit.Fill(finish);
			// Both groups get the same two buttons wired to the same handlers, so Restart and
			// Continue call the same methods whichever group is shown.
			foreach (var group in new[] { finish.buttonGroupNormal, finish.buttonGroupExpert })
			{
				Kit.Button("ButtonRestart", group, finish, "OnButtonRestart_Click");
				Kit.Button("ButtonContinue", group, finish, "OnButtonContinue_Click");
			}
		}

		/// <summary>
		/// Makes a child named name under parent with a UnityEngine.UI.Text, for the fields of that
		/// type; Kit.Text's result fills tk2dTextMesh fields.
		/// </summary>
		static UnityEngine.UI.Text UIText(string name, GameObject parent)
		{
			return Kit.Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
		}

		#endregion
	}
}
