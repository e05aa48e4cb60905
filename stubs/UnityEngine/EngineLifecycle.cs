// Part of the headless host: Awake/OnEnable/OnDisable/OnDestroy as objects and components change state (no Unity counterpart).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<Component> startQueue = new List<Component>();

		/// <summary>Awake once, then OnEnable when enabled; queues Start.</summary>
		static void Wake(Component c)
		{
			if (c.isDestroyed)
			{
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				c.EngineAwake();
			}
			if (!c.isDestroyed && c.IsEnabled && !c.enableCalled && c.go.activeInHierarchy)
			{
				c.enableCalled = true;
				c.EngineEnable();
				if (!c.started)
				{
					startQueue.Add(c);
				}
			}
		}

		static void Sleep(Component c)
		{
			if (c.enableCalled)
			{
				c.enableCalled = false;
				c.EngineDisable();
			}
		}

		/// <summary>A component just added: woken at once on an active scene object, unless a scene is being built.</summary>
		internal static void WakeComponent(Component c)
		{
			if (!building && c.go.activeInHierarchy && !c.go.IsAsset)
			{
				Wake(c);
			}
		}

		/// <summary>Wakes go and its active children (a new copy, or an object that became active).</summary>
		internal static void WakeTree(GameObject go)
		{
			if (building || go.IsAsset || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (go.activeInHierarchy)
				{
					Wake(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				WakeTree(child.go);
			}
		}

		/// <summary>OnDisable for go and its active children; their coroutines stop.</summary>
		static void SleepTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Sleep(c);
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, r => true);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.go.active)
				{
					SleepTree(child.go);
				}
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.IsAsset)
			{
				return;
			}
			if (now)
			{
				WakeTree(go);
			}
			else
			{
				SleepTree(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || b.isDestroyed || (object)b.go == null || b.go.IsAsset || !b.go.activeInHierarchy)
			{
				return;
			}
			if (b.enabled)
			{
				Wake(b);
			}
			else
			{
				Sleep(b);
			}
		}

		#region Destroy

		internal static void DestroyLater(Object obj, float delay)
		{
			if (Object.Alive(obj))
			{
				destroyQueue.Add((obj, Time.now + delay));
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				DestroyGameObject(go);
				return;
			}
			// The scripts destroy GameObjects and components only.
			var c = (Component)obj;
			Sleep(c);
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, r => true);
			}
			if (c.awoken)
			{
				c.EngineDestroy();
			}
			c.go.components.RemoveAll(x => ReferenceEquals(x, c));
			c.isDestroyed = true;
		}

		/// <summary>OnDisable for the active ones, OnDestroy for the awoken ones, then the hierarchy is gone.</summary>
		static void DestroyGameObject(GameObject go)
		{
			var nodes = new List<GameObject>();
			Collect(go, nodes);
			if (go.activeInHierarchy)
			{
				SleepTree(go);
			}
			foreach (GameObject node in nodes)
			{
				foreach (Component c in node.components.ToArray())
				{
					if (c.awoken && !c.isDestroyed)
					{
						c.EngineDestroy();
					}
				}
			}
			go.transform.parentTransform?.children.Remove(go.transform);
			go.transform.parentTransform = null;
			foreach (GameObject node in nodes)
			{
				node.isDestroyed = true;
				foreach (Component c in node.components)
				{
					c.isDestroyed = true;
				}
			}
			objects.RemoveAll(x => x.isDestroyed);
		}

		static void Collect(GameObject go, List<GameObject> nodes)
		{
			nodes.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Collect(child.go, nodes);
			}
		}

		#endregion
	}
}
