using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// Concept art: blank pictures shown one at a time, with next and previous buttons.
		static void ExtrasArt()
		{
			var root = Kit.Obj("ExtrasArt");
			var scroll = root.AddComponent<UIHorisontalScroll>();
			var pictures = new SpriteRenderer[4];
			for (int i = 0; i < pictures.Length; i++)
			{
				var go = Kit.Obj("Art" + (i + 1), root);
				pictures[i] = go.AddComponent<SpriteRenderer>();
				Kit.Text("Caption", go).text = "Concept art " + (i + 1) + " of " + pictures.Length;
			}
			Kit.Set(scroll, "ArtListEn", pictures);
			Kit.Set(scroll, "preSlideButton", Kit.SpriteButton("ButtonPrevious", root, scroll, "OnPreButton_Clicked"));
			Kit.Set(scroll, "nextSlideButton", Kit.SpriteButton("ButtonNext", root, scroll, "OnNextButton_Clicked"));
			scroll.Left = new Vector3(-1024f, 0f, 0f);
			scroll.Right = new Vector3(1024f, 0f, 0f);
			ExtrasBack(root);
		}

		// The game's music: a button for each of AudioManager's extras tracks.
		static void ExtrasMusic()
		{
			var root = Kit.Obj("ExtrasMusic");
			for (int i = 0; i < 5; i++)
			{
				int id = i;
				var item = Kit.Button("ButtonTrack" + (i + 1), root, null, null);
				Kit.Text("Label", item.gameObject).text = "Track " + (i + 1);
				item.OnClick += () => AudioManager.I.PlayExtrasMusicByID(id);
			}
			ExtrasBack(root);
		}

		// The levels' guides: a button per level (locked levels' not interactable) and the chosen level's page.
		static void ExtrasGuide()
		{
			var root = Kit.Obj("ExtrasGuide");
			var guide = root.AddComponent<GuideController>();
			Kit.Set(guide, "_guideData", LevelGuides());
			Kit.Set(guide, "_guideParent", Kit.Obj("Buttons", root).transform);
			Kit.Set(guide, "_guideLevelImage", Kit.Obj("LevelImage", root).AddComponent<Image>());
			Kit.Set(guide, "_guideText", UIText("GuideText", root));
			Kit.Set(guide, "_foodCount", UIText("FoodCount", root));
			Kit.Set(guide, "_woodCount", UIText("WoodCount", root));
			Kit.Set(guide, "_ironCount", UIText("StoneCount", root));
			Kit.Set(guide, "_colbCount", UIText("CrystalCount", root));

			var prefab = Kit.Obj("GuideButton");
			prefab.AddComponent<Button>();
			var button = prefab.AddComponent<GuideButton>();
			Kit.Set(button, "_levelName", UIText("LevelName", prefab));
			Kit.Set(guide, "_buttonPrefab", Engine.Prefab(prefab));
			ExtrasBack(root);
		}

		static GuideData guideData;

		// The guide asset, made once: for each of the 60 levels a blank picture and the resources its level file starts with.
		static GuideData LevelGuides()
		{
			if (guideData != null)
			{
				return guideData;
			}
			var guides = new List<LevelGuide>();
			for (int level = 1; level <= 60; level++)
			{
				var guide = new LevelGuide();
				var image = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
				image.name = "guide_level_" + level;
				Kit.Set(guide, "_levelImage", image);
				string path = Path.Combine(Application.streamingAssetsPath, "Levels", level + ".json");
				var start = JsonConvert.DeserializeObject<LDLevelData>(File.ReadAllText(path)).start_condition;
				Kit.Set(guide, "_foodCount", start.food);
				Kit.Set(guide, "_woodCount", start.wood);
				Kit.Set(guide, "_stoneCount", start.stone);
				Kit.Set(guide, "_colbCount", start.gem);
				guides.Add(guide);
			}
			guideData = ScriptableObject.CreateInstance<GuideData>();
			guideData.name = "GuideData";
			Kit.Set(guideData, "_guides", guides);
			return guideData;
		}

		// The way back from an extras scene to the main menu, through the Loader scene.
		static void ExtrasBack(GameObject root)
		{
			Kit.Button("ButtonBack", root, null, null).OnClick += () =>
			{
				Player.I.NextScene = "MainMenu";
				Application.LoadLevel("Loader");
			};
		}
	}
}
