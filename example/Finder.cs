/*
 * Turns the text of a command into something clickable in the running scene. Clickable reads "#ID"
 * as a level object's ObjectID; otherwise it filters Items by game object name and picks the N-th
 * match. Items walks Engine.AllObjects lazily and prefers a tk2dUIItem over a UI Button on the
 * same object. Target wraps whichever was found, so callers click either kind the same way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	// Finds what the player points at: an active clickable object by name, NAME#N for the N-th, #ID for a level object.
	public static class Finder
	{
		/// <summary>
		/// Each Target built here has only one of item and button set. Click tries item first.
		/// </summary>
		public class Target
		{
			public tk2dUIItem item;
			public UnityEngine.UI.Button button;

			public void Click()
			{
				if (item != null) item.SimulateClick();
				else if (button.interactable) button.onClick.Invoke();
			}
		}

		public static Target Clickable(string arg)
		{
			if (arg.StartsWith("#"))
			{
				int id;
				// "#" followed by no number, such as "#x" or a bare "#", returns null and does not
				// fall back to a name search.
				if (!int.TryParse(arg.Substring(1), out id)) return null;
				// Only a BaseObject with a uiItem qualifies. The first active match in AllObjects
				// order wins.
				var obj = Engine.AllObjects.Where(g => g.activeInHierarchy)
					.Select(g => g.GetComponent<BaseObject>())
					.FirstOrDefault(o => o != null && o.ObjectID == id && o.uiItem != null);
				return obj == null ? null : new Target { item = obj.uiItem };
			}
			string name = arg;
			int index = 1;
			int sharp = arg.LastIndexOf('#');
			// Only the last '#' splits, so "Tree#A#2" gives name "Tree#A" and index 2.
			if (sharp > 0)
			{
				name = arg.Substring(0, sharp);
				if (!int.TryParse(arg.Substring(sharp + 1), out index)) return null;
			}
			var found = Items().Where(t => (t.item != null ? t.item.gameObject.name : t.button.gameObject.name) == name).ToList();
			// The index counts from 1: "ButtonNext#2" is the second match. An index of 0 or below,
			// or past the count, returns null.
			return index >= 1 && index <= found.Count ? found[index - 1] : null;
		}

		// Every active, enabled clickable object, in creation order.
		public static IEnumerable<Target> Items()
		{
			foreach (var go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				// The Button is checked only when there is no enabled tk2dUIItem on the object.
				var item = go.GetComponent<tk2dUIItem>();
				if (item != null && item.enabled)
				{
					yield return new Target { item = item };
					continue;
				}
				var button = go.GetComponent<UnityEngine.UI.Button>();
				if (button != null && button.enabled) yield return new Target { button = button };
			}
		}

		public static tk2dUITextInput TextInput()
		{
			return Engine.AllObjects.Where(g => g.activeInHierarchy)
				.Select(g => g.GetComponent<tk2dUITextInput>())
				.FirstOrDefault(t => t != null);
		}
	}
}
