using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// Shows and hides windows by id: the id is the name of the window's object or prefab.
	// The shown windows that go into the container are stacked; the last one is the top window.
	public class wqWindowManager : MonoBehaviour
	{
		// Window prefabs, or windows placed under this manager.
		[SerializeField] List<GameObject> windows = new List<GameObject>();

		Dictionary<string, wqWindowCustomClip> created = new Dictionary<string, wqWindowCustomClip>();
		HashSet<wqWindowCustomClip> kept = new HashSet<wqWindowCustomClip>();
		List<wqWindowCustomClip> opened = new List<wqWindowCustomClip>();
		List<wqWindowCustomClip> container = new List<wqWindowCustomClip>();

		void Awake()
		{
			// placed windows start hidden
			foreach (var go in windows)
			{
				if (go != null && IsPlaced(go))
				{
					go.SetActive(false);
				}
			}
		}

		// Shows the window; caching keeps its object when it is hidden, toContainer stacks it as the top window.
		public void ShowWnd(string wndId, bool animated = true, bool caching = false, bool toContainer = true)
		{
			ForgetClosed();

			var wnd = GetWindow(wndId);
			if (wnd == null)
			{
				Debug.LogError("wqWindowManager: no window " + wndId);
				return;
			}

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

			if (wnd == null || !opened.Contains(wnd))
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
			ForgetClosed();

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

		wqWindowCustomClip GetWindow(string wndId)
		{
			wqWindowCustomClip wnd;
			if (created.TryGetValue(wndId, out wnd) && wnd != null)
			{
				return wnd;
			}

			GameObject source = windows.Find(go => go != null && go.name == wndId);
			GameObject wndObject;
			if (source == null)
			{
				var child = FindChild(transform, wndId);
				if (child == null)
				{
					return null;
				}
				wndObject = child.gameObject;
				source = wndObject;
			}
			else if (IsPlaced(source))
			{
				wndObject = source;
			}
			else
			{
				wndObject = Instantiate(source, transform) as GameObject;
				wndObject.name = wndId;
			}

			wnd = wndObject.GetComponent<wqWindowCustomClip>();
			if (wnd == null)
			{
				return null;
			}

			if (wndObject == source)
			{
				kept.Add(wnd);
			}
			created[wndId] = wnd;
			return wnd;
		}

		void OnWindowHidden(wqWindowCustomClip wnd)
		{
			if (wnd == null || opened.Contains(wnd))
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

		// Forgets the windows closed by other means (their object deactivated or destroyed).
		void ForgetClosed()
		{
			opened.RemoveAll(w => w == null || !w.gameObject.activeSelf);
			container.RemoveAll(w => w == null || !w.gameObject.activeSelf);
		}

		bool IsPlaced(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
			{
				if (t == transform)
				{
					return true;
				}
			}
			return false;
		}

		static Transform FindChild(Transform parent, string childName)
		{
			foreach (Transform child in parent)
			{
				if (child.name == childName)
				{
					return child;
				}
				var found = FindChild(child, childName);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
