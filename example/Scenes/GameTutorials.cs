using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		#region Tutorials

		// The tutorial prefabs are assets: built on the first load and kept across scene loads (Engine.Reset forgets them).
		static List<TutorialsManager.ImplementationPrefabDescription> tutorialPrefabs;

		// TutorialsManager's prefab for each tutorial level. A prefab holds its TutorialImplementation; its children are
		// the steps in order, each with a hint and a button over the level's object (positions are the level files' objects)
		// whose click calls the implementation's handler, or an arrow.
		static void Tutorials(TutorialsManager manager)
		{
			if (tutorialPrefabs == null || tutorialPrefabs[0].targetPrefab == null)
			{
				tutorialPrefabs = new List<TutorialsManager.ImplementationPrefabDescription>
				{
					Tutorial<TutorialImplementation02>(2, Tutorial02),
					Tutorial<TutorialImplementation03>(3, Tutorial03),
					Tutorial<TutorialImplementation07>(7, Tutorial07),
					Tutorial<TutorialImplementation09>(9, Tutorial09),
					Tutorial<TutorialImplementation10>(10, Tutorial10),
					Tutorial<TutorialImplementation12>(12, Tutorial12),
					Tutorial<TutorialImplementation13>(13, Tutorial13),
				};
			}
			Kit.Set(manager, "implementationsPrefabsDescriptions", tutorialPrefabs.ToArray());
		}

		static TutorialsManager.ImplementationPrefabDescription Tutorial<T>(int level, Action<T> steps) where T : TutorialImplementation
		{
			var go = Kit.Obj("Tutorial" + level.ToString("00"));
			steps(go.AddComponent<T>());
			Engine.Prefab(go);
			return new TutorialsManager.ImplementationPrefabDescription { targetLevel = level, targetPrefab = go };
		}

		// A step with its hint.
		static GameObject TutorialStep(TutorialImplementation tutorial, string hint)
		{
			var step = Kit.Obj("Step" + (tutorial.transform.childCount + 1), tutorial.gameObject);
			Kit.Text("Hint", step).text = hint;
			return step;
		}

		// A step's button at (x, y), over the object its handler passes the click on to.
		static tk2dUIItem TutorialButton(GameObject step, TutorialImplementation tutorial, string handler, float x, float y)
		{
			var button = Kit.Button("TutorialButton", step, tutorial, handler);
			button.transform.localPosition = new Vector3(x, y, 0f);
			return button;
		}

		static GameObject TutorialArrow(GameObject step, float x, float y)
		{
			var arrow = Kit.Obj("TutorialArrow", step, x, y);
			arrow.AddComponent<tk2dSprite>();
			return arrow;
		}

		// Level 2: clear the tree #2, take the food #3, build the house area #6, take the stones #4 and #5, build the sawmill
		// area #7, wait for its wood and take it (it lies at the area's spawn point), then upgrade the house #1.
		static void Tutorial02(TutorialImplementation02 t)
		{
			TutorialButton(TutorialStep(t, "Tap the fallen tree: your worker clears it for wood."), t, "OnRemoveObstacle_Clicked", -180f, -20f);
			TutorialButton(TutorialStep(t, "Now pick up the food."), t, "OnResourceButton_Clicked", -360f, -200f);
			TutorialButton(TutorialStep(t, "Build a house here: it gives one more worker."), t, "OnBuildingArea_Clicked", 360f, -200f);
			var stones = TutorialStep(t, "Gather both stones.");
			TutorialButton(stones, t, "OnResourceChain_Clicked", -360f, 160f);
			TutorialButton(stones, t, "OnResourceButton_Clicked", -180f, 160f);
			TutorialButton(TutorialStep(t, "Build a sawmill: it makes wood."), t, "OnSawmill_Clicked", 0f, 160f);
			TutorialButton(TutorialStep(t, "The sawmill is at work. Wait for its wood."), t, "WaitForEndProduction", 0f, -300f);
			TutorialButton(TutorialStep(t, "Take the wood."), t, "HandleButtonAndHide", 60f, 110f);
			TutorialButton(TutorialStep(t, "Upgrade your house: it holds two workers."), t, "OnWorkerHouse_Clicked", -360f, -20f);
		}

		// Level 3: the queue. The tree #2 sends the worker (then the time stops), the tree #4 waits in the queue, a second tap takes it off.
		static void Tutorial03(TutorialImplementation03 t)
		{
			TutorialButton(TutorialStep(t, "Tap the fallen tree."), t, "OnActionQueueButton_Clicked", -180f, -20f);
			TutorialButton(TutorialStep(t, "Tap another tree: it waits in the queue for a free worker."), t, "OnActionQueueButton_Clicked", -180f, 160f);
			TutorialButton(TutorialStep(t, "Tap it again to take it off the queue."), t, "OnActionDequeuButton_Clicked", -180f, 160f);
		}

		// Level 7: the movement speed boost, then the stone #5.
		static void Tutorial07(TutorialImplementation07 t)
		{
			TutorialArrow(TutorialStep(t, "Tap the speed boost: your workers run twice as fast."), 310f, 60f);
			TutorialButton(TutorialStep(t, "Now send a fast worker to the stone."), t, "OnTutorialButton_Clicked", 0f, -20f);
		}

		// Level 9: three actions for two workers (the tree #5, the food #8, the wood #9), then the third taken off the queue.
		static void Tutorial09(TutorialImplementation09 t)
		{
			var queue = TutorialStep(t, "Tap all three: your two workers take them in turn.");
			TutorialButton(queue, t, "OnActionQueueButton_Clicked", -180f, -20f);
			TutorialButton(queue, t, "OnActionQueueButton_Clicked", 180f, -20f);
			TutorialButton(queue, t, "OnActionQueueButton_Clicked", 0f, -20f);
			TutorialButton(TutorialStep(t, "Tap the waiting one again to take it off the queue."), t, "OnActionDequeuButton_Clicked", 0f, -20f);
		}

		// Level 10: the hall #2 trades wood for food.
		static void Tutorial10(TutorialImplementation10 t)
		{
			TutorialButton(TutorialStep(t, "The hall trades wood for food. Tap it."), t, "OnHallBtn_clicked", 0f, 160f);
		}

		// Level 12: the arrow follows the gremlin once it comes; the tip sits where it waits (point 10).
		static void Tutorial12(TutorialImplementation12 t)
		{
			var intro = TutorialStep(t, "Gremlins steal resources. Watch out!");
			Kit.Set(t, "arrow", TutorialArrow(intro, 0f, 0f).transform);
			Kit.Set(t, "tip", TutorialButton(TutorialStep(t, "Tap the gremlin: a fireman scares it off."), t, "OnTip_clicked", 360f, -40f).transform);
			TutorialStep(t, "The fireman is on his way.");
		}

		// Level 13: in normal mode a first hint, then the arrow and the tip on the chest where it waits (point 10).
		static void Tutorial13(TutorialImplementation13 t)
		{
			var intro = TutorialStep(t, "A treasure chest comes soon. Catch it for resources!");
			TutorialButton(intro, t, "WaitChest", 0f, -300f);
			Kit.Set(t, "arrow", TutorialArrow(intro, 0f, 0f).transform);
			Kit.Set(t, "tip", TutorialButton(TutorialStep(t, "Tap the chest three times to open it."), t, "OnTip_clicked", 360f, -40f).transform);
			TutorialStep(t, "Keep tapping the chest!");
		}

		#endregion
	}
}
