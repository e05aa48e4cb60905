using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The map of levels 1 to 50.
		static void MetaMap()
		{
			GameObject bottom;
			var manager = Map(1, 50, out bottom);
			manager.m_ButtonExtraMap = Kit.Button("ButtonExtraMap", bottom, manager, "MoveToExtraMap", true).GetComponent<tk2dSpriteButton>();
		}

		// The extra map of levels 51 to 60, with a way back to the map.
		static void MetaMapCE()
		{
			GameObject bottom;
			var manager = Map(51, 60, out bottom);
			Kit.Button("ButtonMap", bottom, manager, "MoveToMap");
		}

		// A map scene: the manager, its bottom panel buttons, a button per level, trees and the windows.
		static MetaMapManager Map(int firstLevel, int lastLevel, out GameObject bottom)
		{
			var root = Kit.Obj("MetaMap");
			var windows = Kit.Obj("Windows", root);
			var wndManager = windows.AddComponent<wqWindowManager>();
			windows.AddComponent<wqSingleWindowManager>();

			var manager = Kit.Obj("MetaMapManager", root).AddComponent<MetaMapManager>();
			manager.windowManager = wndManager;
			Kit.Set(manager, "shadowScene", Kit.Obj("ShadowScene", root, false).AddComponent<tk2dSprite>());
			manager.selectEffect = Kit.Obj("SelectEffect", root, false);

			bottom = Kit.Obj("BottomPanel", root);
			Kit.Set(manager, "bottomPanelAnim", Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide"));
			Kit.Button("ButtonPlay", bottom, manager, "MoveToGame");
			Kit.Button("ButtonMenu", bottom, manager, "MoveToMainMenu");
			Kit.Set(manager, "trophyButton", Kit.Button("ButtonTrophies", bottom, manager, "OpenAchievementsPanel").gameObject);
			Kit.Button("ButtonSettings", bottom, manager, "OpenSettingsPanel");

			// The store's buttons: the manager shows its loading, then the store answers through the manager's callbacks.
			var buy = Kit.Button("ButtonBuy", bottom, null, null, true);
			buy.OnClick += () =>
			{
				manager.OnButtonBuy_Clicked();
				Services.AppStore.Buy(manager.OnGameBought);
			};
			manager.m_BuyButton = buy.GetComponent<tk2dSpriteButton>();
			manager.m_BuyButtonLabel = Kit.Text("Label", buy.gameObject);
			var restore = Kit.Button("ButtonRestore", bottom, null, null, true);
			restore.OnClick += () =>
			{
				manager.OnButtonRestore_Clicked();
				Services.AppStore.Restore(manager.OnRestorePurchases);
			};
			manager.m_RestoreButton = restore.GetComponent<tk2dSpriteButton>();
			manager.m_RestoreButtonLabel = Kit.Text("Label", restore.gameObject);

			manager.m_ShadowBack = Kit.Obj("LoadingShadow", root, false).AddComponent<tk2dSprite>();
			manager.m_SpriteAnim = Kit.Obj("LoadingAnim", root, false).AddComponent<tk2dSprite>();

			var atlas = Kit.Obj("MapButtonAtlas", root).AddComponent<tk2dSpriteCollectionData>();
			var levels = Kit.Obj("Levels", root);
			for (int level = firstLevel; level <= lastLevel; level++)
			{
				LevelButton(levels, atlas, level, level - firstLevel);
			}

			// A tree by every fifth level, swaying once that level is open.
			var trees = Kit.Obj("Environment", root);
			for (int level = firstLevel; level <= lastLevel; level += 5)
			{
				var tree = Kit.Obj("Tree" + level, trees).AddComponent<MapEnvironmentObject>();
				tree.levelNum = level;
				tree.envObject = Kit.Obj("Tree", tree.gameObject, false);
				tree.anim = Kit.Anim(tree.envObject, "tree_idle");
			}

			Achievements(windows);
			Settings(windows, wndManager, false);
			return manager;
		}

		static void LevelButton(GameObject levels, tk2dSpriteCollectionData atlas, int level, int index)
		{
			var item = Kit.Button("Level" + level, levels, null, null);
			var go = item.gameObject;
			go.transform.localPosition = new Vector3(index * 60f, (index % 2) * 40f, 0);
			var button = go.AddComponent<MapLevelButton>();
			button.levelNum = level;
			button.btnCollider = go.AddComponent<BoxCollider>();
			button.btnRenderer = go.AddComponent<MeshRenderer>();
			button.mapButtonAtlas = atlas;
			button.buttonSprite = go.GetComponent<tk2dSprite>();
			button.flag = Kit.Obj("Flag", go);
			button.starsGroup = Kit.Obj("Stars", go);
			button.stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				button.stars[i] = Kit.Obj("Star" + (i + 1), button.starsGroup);
			}
			button.road = Kit.Obj("Road", go);
		}
	}
}
