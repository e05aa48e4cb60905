using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// Shows and hides windows by id: the id is the name of a window prefab or of a window placed under this manager.
	// The shown windows that go into the container are stacked; the last one is the top window.
	public class wqWindowManager : MonoBehaviour
	{
		[SerializeField] List<GameObject> windows = new List<GameObject>();

		Dictionary<string, wqWindowCustomClip> created = new Dictionary<string, wqWindowCustomClip>();
		HashSet<wqWindowCustomClip> kept = new HashSet<wqWindowCustomClip>();
		List<wqWindowCustomClip> opened = new List<wqWindowCustomClip>();
		List<wqWindowCustomClip> container = new List<wqWindowCustomClip>();

		// Shows the window; caching keeps its object when it is hidden, toContainer stacks it as the top window.
		public void ShowWnd(string wndId, bool animated = true, bool caching = false, bool toContainer = true)
		{
			ForgetClosed();

			var wnd = GetWindow(wndId);
			if (caching)
			{
				kept.Add(wnd);
			}

			container.Remove(wnd);
			if (toContainer)
			{
				container.Add(wnd);
			}

			if (!opened.Contains(wnd))
			{
				opened.Add(wnd);
				wnd.Show(animated);
			}
		}

		// Hides the window; caching keeps its object for the next show, else a window made from a prefab is destroyed.
		public void HideWnd(wqWindowCustomClip wnd, bool animated = true, bool caching = false)
		{
			ForgetClosed();

			if (!opened.Contains(wnd))
			{
				return;
			}

			opened.Remove(wnd);
			container.Remove(wnd);
			if (caching)
			{
				kept.Add(wnd);
			}

			wnd.Hide(animated, () => OnWindowHidden(wnd));
		}

		public void HideWnd(string wndId, bool animated = true, bool caching = false)
		{
			wqWindowCustomClip wnd;
			if (created.TryGetValue(wndId, out wnd))
			{
				HideWnd(wnd, animated, caching);
			}
		}

		// Hides the top window and shows the given one in its place.
		public void ChangeWndTo(string wndId, bool animated = true, bool caching = false, bool toContainer = true)
		{
			ForgetClosed();

			if (container.Count > 0)
			{
				HideWnd(container[container.Count - 1], animated, caching);
			}
			ShowWnd(wndId, animated, caching, toContainer);
		}

		public void HideAll(bool animated = false)
		{
			foreach (var wnd in opened.ToArray())
			{
				HideWnd(wnd, animated, false);
			}
		}

		public bool isContainersEmpty()
		{
			ForgetClosed();

			return container.Count == 0;
		}

		// A placed window is kept; a prefab's copy is made under the manager.
		wqWindowCustomClip GetWindow(string wndId)
		{
			wqWindowCustomClip wnd;
			if (created.TryGetValue(wndId, out wnd))
			{
				return wnd;
			}

			GameObject prefab = windows.Find(go => go.name == wndId);
			if (prefab != null)
			{
				GameObject wndObject = Instantiate(prefab, transform) as GameObject;
				wndObject.name = wndId;
				wnd = wndObject.GetComponent<wqWindowCustomClip>();
			}
			else
			{
				wnd = transform.Find(wndId).GetComponent<wqWindowCustomClip>();
				kept.Add(wnd);
			}

			created[wndId] = wnd;
			return wnd;
		}

		void OnWindowHidden(wqWindowCustomClip wnd)
		{
			// shown again meanwhile
			if (opened.Contains(wnd))
			{
				return;
			}

			if (kept.Contains(wnd))
			{
				wnd.gameObject.SetActive(false);
			}
			else
			{
				created.Remove(wnd.gameObject.name);
				Destroy(wnd.gameObject);
			}
		}

		// Forgets the windows that closed themselves by deactivating.
		void ForgetClosed()
		{
			opened.RemoveAll(w => !w.gameObject.activeSelf);
			container.RemoveAll(w => !w.gameObject.activeSelf);
		}
	}
}
