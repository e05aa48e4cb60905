/*
 * Builds the two map scenes through one shared Map builder. Map makes the root, the window manager
 * and a MetaMapManager with bottom panel buttons, store buttons and loading sprites. It then adds
 * a button per level in the given range, a tree every fifth level, and the trophy and settings
 * windows, with the settings mode button hidden. It returns the manager and the bottom panel, so
 * MetaMap can add the extra-map button and MetaMapCE a button back to the map.
 */
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The map of levels 1 to 50.
		static void MetaMap()
		{
			var manager = Map(1, 50, out var bottom);
			manager.m_ButtonExtraMap = Kit.SpriteButton("ButtonExtraMap", bottom, manager, "MoveToExtraMap");
		}

		// The extra map of levels 51 to 60, with a way back to the map.
		static void MetaMapCE()
		{
			var manager = Map(51, 60, out var bottom);
			Kit.Button("ButtonMap", bottom, manager, "MoveToMap");
		}

		// A map scene: the manager, its bottom panel buttons, a button per level, trees and the windows.
		static MetaMapManager Map(int firstLevel, int lastLevel, out GameObject bottom)
		{
			var root = Kit.Obj("MetaMap");
			var wndManager = WindowsRoot(root);

			var manager = Kit.Obj("MetaMapManager", root).AddComponent<MetaMapManager>();
			manager.windowManager = wndManager;
			Kit.Set(manager, "shadowScene", Kit.Obj("ShadowScene", root, false).AddComponent<tk2dSprite>());
			manager.selectEffect = Kit.Obj("SelectEffect", root, false);

			bottom = BottomPanel(root, manager);
			Kit.Button("ButtonPlay", bottom, manager, "MoveToGame");
			Kit.Button("ButtonMenu", bottom, manager, "MoveToMainMenu");
			Kit.Set(manager, "trophyButton", Kit.Button("ButtonTrophies", bottom, manager, "OpenAchievementsPanel").gameObject);
			Kit.Button("ButtonSettings", bottom, manager, "OpenSettingsPanel");

			// The store's buttons: the manager shows its loading, then the store answers through the manager's callbacks.
			manager.m_BuyButton = Kit.SpriteButton("ButtonBuy", bottom, null, null);
			// The store buttons are made with no message target. A C# click handler first lets the
			// manager react, then calls the store with the manager's result callback.
			manager.m_BuyButton.GetComponent<tk2dUIItem>().OnClick += () =>
			{
				manager.OnButtonBuy_Clicked();
				Services.AppStore.Buy(manager.OnGameBought);
			};
			manager.m_BuyButtonLabel = Kit.Text("Label", manager.m_BuyButton.gameObject);
			manager.m_RestoreButton = Kit.SpriteButton("ButtonRestore", bottom, null, null);
			manager.m_RestoreButton.GetComponent<tk2dUIItem>().OnClick += () =>
			{
				manager.OnButtonRestore_Clicked();
				Services.AppStore.Restore(manager.OnRestorePurchases);
			};
			manager.m_RestoreButtonLabel = Kit.Text("Label", manager.m_RestoreButton.gameObject);

			manager.m_ShadowBack = Kit.Obj("LoadingShadow", root, false).AddComponent<tk2dSprite>();
			manager.m_SpriteAnim = Kit.Obj("LoadingAnim", root, false).AddComponent<tk2dSprite>();

			var atlas = Kit.Obj("MapButtonAtlas", root).AddComponent<tk2dSpriteCollectionData>();
			var levels = Kit.Obj("Levels", root);
			for (int level = firstLevel; level <= lastLevel; level++)
			{
				// The index is zero-based within the map, so both maps lay out their first button
				// at the origin. Level 51 on the extra map has index 0.
				LevelButton(levels, atlas, level, level - firstLevel);
			}

			// A tree by every fifth level, swaying once that level is open.
			var trees = Kit.Obj("Environment", root);
			// Trees stand at the first level and then every fifth one: 1, 6, …, 46 gives 10 trees
			// on the main map, and 51 and 56 give 2 on the extra map.
			for (int level = firstLevel; level <= lastLevel; level += 5)
			{
				var tree = Kit.Obj("Tree" + level, trees).AddComponent<MapEnvironmentObject>();
				tree.levelNum = level;
				// The tree object starts inactive, and its idle clip is attached to it.
				tree.envObject = Kit.Obj("Tree", tree.gameObject, false);
				tree.anim = Kit.Anim(tree.envObject, "tree_idle");
			}

			Achievements(wndManager.gameObject);
			Settings(wndManager.gameObject, wndManager, false);
			return manager;
		}

		static void LevelButton(GameObject levels, tk2dSpriteCollectionData atlas, int level, int index)
		{
			var item = Kit.Button("Level" + level, levels, null, null);
			var go = item.gameObject;
			// Buttons are spaced 60 apart across and alternate between heights 0 and 40. Index 0
			// sits at (0,0), index 1 at (60,40), index 2 at (120,0), and index 49 at (2940,40).
			go.transform.localPosition = new Vector3(index * 60f, (index % 2) * 40f, 0);
			var button = go.AddComponent<MapLevelButton>();
			button.levelNum = level;
			button.btnCollider = go.AddComponent<BoxCollider>();
			button.btnRenderer = go.AddComponent<MeshRenderer>();
			button.mapButtonAtlas = atlas;
			button.buttonSprite = go.GetComponent<tk2dSprite>();
			button.flag = Kit.Obj("Flag", go);
			button.starsGroup = Kit.Obj("Stars", go);
			// Exactly three star objects, Star1 to Star3, under the stars group.
			button.stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				button.stars[i] = Kit.Obj("Star" + (i + 1), button.starsGroup);
			}
			button.road = Kit.Obj("Road", go);
		}
	}
}
