/*
 * Writes a text snapshot of the active objects. It prints the scene name and open windows, then
 * each live object's texts, inputs, sliders, progress bars and visible trophies, then the buttons
 * Finder reports. Once the level's data manager is inited, it adds resources, tasks, boosts and
 * every unit or map object with its state. The helpers below format a boost, an object's state, a
 * button label and an object's hierarchy path.
 */
using System.IO;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	// What the screen would show, as text.
	public static class Screen
	{
		public static void Show(TextWriter o)
		{
			// The active set is taken once, so every section below reports the same objects.
			var live = Engine.AllObjects.Where(g => g.activeInHierarchy).ToList();
			o.WriteLine("== scene " + Application.loadedLevelName);
			var windows = live.Select(g => g.GetComponent<wqWindowCustomClip>()).Where(w => w != null).Select(w => w.name);
			o.WriteLine("windows: " + string.Join(", ", windows));
			foreach (var g in live)
			{
				var mesh = g.GetComponent<tk2dTextMesh>();
				if (mesh != null && !string.IsNullOrEmpty(mesh.text)) o.WriteLine("text " + Path(g) + ": " + mesh.text.Replace("\n", " / "));
				var input = g.GetComponent<tk2dUITextInput>();
				// An empty input prints its empty display text instead of an empty string.
				if (input != null) o.WriteLine("input " + Path(g) + ": " + (input.Text.Length > 0 ? input.Text : input.emptyDisplayText));
				var bar = g.GetComponent<tk2dUIScrollbar>();
				// Slider and progress values print as rounded percents, so 0.456 prints as 46.
				if (bar != null) o.WriteLine("slider " + g.name + ": " + Mathf.RoundToInt(bar.Value * 100));
				var progress = g.GetComponent<tk2dUIProgressBar>();
				if (progress != null) o.WriteLine("progress " + g.name + ": " + Mathf.RoundToInt(progress.Value * 100));
				var text = g.GetComponent<UnityEngine.UI.Text>();
				if (text != null && !string.IsNullOrEmpty(text.text)) o.WriteLine("text " + Path(g) + ": " + text.text.Replace("\n", " / "));
				var trophy = g.GetComponent<AchievementElement>();
				// Trophies that carry a tk2dUIItem are skipped here. Popup trophies print only
				// while TrophyOnScreen holds.
				if (trophy != null && g.GetComponent<tk2dUIItem>() == null && TrophyOnScreen(g)) o.WriteLine("trophy " + Path(g) + ": " + trophy.trophieSprite.CurrentSprite.name);
			}
			// A found entry is labelled from its tk2d item if it has one. Otherwise the other
			// button's name is used, with "(disabled)" when it is not interactable.
			var buttons = Finder.Items().Select(t => t.item != null ? Label(t.item) : t.button.name + (t.button.interactable ? "" : " (disabled)"));
			o.WriteLine("buttons: " + string.Join(", ", buttons));
			// Resources, tasks, boosts and objects are written only inside a level, that is, once
			// LevelDataManager is inited.
			if (wqLocalSingletonBehaviour<LevelDataManager>.Inited)
			{
				var have = Player.I.ResourcesHave;
				// Covers resource indexes 0 up to Res_MaxIndex, exclusive. Each name drops its
				// first four characters, a prefix like "Res_" in Res_MaxIndex, and is lower-cased.
				o.WriteLine("resources: " + string.Join(" ", Enumerable.Range(0, (int)ResourceType.Res_MaxIndex).Select(r => ((ResourceType)r).ToString().Substring(4).ToLower() + " " + have[r])));
				var tasks = wqLocalSingletonBehaviour<TaskManager>.I;
				for (int i = 0; i < tasks.taskType.Length; i++)
				{
					// Task slots whose type is NONE are skipped. Each other slot prints as
					// have/needed.
					if (tasks.taskType[i] != (int)TaskType.NONE)
					{
						o.WriteLine("task " + (TaskType)tasks.taskType[i] + " " + tasks.taskHaveAmount[i] + "/" + tasks.taskAmount[i]);
					}
				}
				foreach (var boost in live.Select(g => g.GetComponent<UIBoostItem>()).Where(b => b != null))
				{
					o.WriteLine("boost " + boost.boostType + ": " + BoostState(boost));
				}
				foreach (var obj in live.Select(g => g.GetComponent<BaseObject>()).Where(b => b != null))
				{
					if (obj is Unit)
					{
						// A unit prints only its type and rounded position, and continue skips the
						// object line.
						o.WriteLine("unit " + obj.GetType().Name + " at " + Mathf.RoundToInt(obj.transform.position.x) + "," + Mathf.RoundToInt(obj.transform.position.y));
						continue;
					}
					o.WriteLine("object #" + obj.ObjectID + " " + obj.ObjectType + " sprite " + (obj.spriteObject != null && obj.spriteObject.CurrentSprite != null ? obj.spriteObject.CurrentSprite.name : "-") + " state " + State(obj));
				}
			}
		}

		// What a boost's icon shows: its work time bar, its cooldown fill, grey when the level lacks it, else ready.
		static string BoostState(UIBoostItem item)
		{
			if (item.workTimeProgressBar.gameObject.activeSelf) return "working " + Mathf.RoundToInt(item.workTimeProgressBar.Value * 100) + "%";
			// The cooldown percent is the fill's place between the minimum and maximum fill: with
			// min 0.2, max 1 and fill 0.6 it is (0.4/0.8)×100 = 50%.
			if (item.sprite_coolDownLine.gameObject.activeSelf) return "cooldown " + Mathf.RoundToInt((item.sprite_foreground.fillValue - item.fill_minVal) / (item.fill_maxVal - item.fill_minVal) * 100) + "%";
			return item.sprite_background.color.r < 1f ? "greyed" : "ready";
		}

		// The game's trophy popup counts as on screen while it plays: show, stay, hide.
		static bool TrophyOnScreen(GameObject g)
		{
			var popup = g.GetComponentInParent<GameAchievementPanel>();
			// An object outside any popup always counts as on screen.
			return popup == null || popup.IsAnimate;
		}

		// Its action, its level, the upgrade icon while shown, and "highlighted" while the hint glows or the no-way pulse grows it.
		static string State(BaseObject obj)
		{
			string state = obj.currentAction_passive.ToString();
			var building = obj as BaseBuilding;
			if (building != null) state += " level " + building.level;
			var icon = obj.transform.Find("UpgradeIcon");
			if (icon != null && icon.gameObject.activeInHierarchy) state += " " + icon.GetComponent<tk2dSprite>().CurrentSprite.name;
			var glow = obj.transform.Find("highlightElement");
			// "highlighted" is added when the glow's alpha is above 0 or the object is scaled
			// wider than 1.
			if ((glow != null && glow.GetComponent<tk2dSprite>().color.a > 0f) || obj.transform.localScale.x > 1f) state += " highlighted";
			return state;
		}

		/// <summary>
		/// The label is the item's name plus the current sprite's name in brackets if it has one,
		/// then "(disabled)" or "(pressed)" for sprite buttons and "(on)" or "(off)" for toggles.
		/// </summary>
		static string Label(tk2dUIItem item)
		{
			string label = item.name;
			var sprite = item.GetComponent<tk2dBaseSprite>();
			if (sprite != null && sprite.CurrentSprite != null && sprite.CurrentSprite.name != "") label += " [" + sprite.CurrentSprite.name + "]";
			var button = item.GetComponent<tk2dSpriteButton>();
			if (button != null && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled) label += " (disabled)";
			if (button != null && button.ButtonState == tk2dSpriteButton.eButtonState.Pressed) label += " (pressed)";
			var toggle = item.GetComponent<tk2dUIToggleButton>();
			if (toggle != null) label += toggle.IsOn ? " (on)" : " (off)";
			return label;
		}

		static string Path(GameObject g)
		{
			// Recurses up to the root and joins names with "/", for example
			// MainMenu/WelcomeLabel/Label.
			return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
		}
	}
}
