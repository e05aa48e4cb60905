// Stand-in for UnityEngine.Physics and RaycastHit: colliders are circles in x and y; triggers are checked once a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Treats every collider as a circle in x and y. RaycastAll ignores direction and maxDistance
	/// and returns the colliders whose circle holds the origin, whereas Unity casts along the ray.
	/// UpdateTriggers tests every pair once a frame and keeps the touching pairs between calls. It
	/// sends only enter and exit messages, never Unity's OnTriggerStay.
	/// </summary>
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static Dictionary<(int, int), (Component a, Component b)> touching = new Dictionary<(int, int), (Component, Component)>();

		/// <summary>The enabled colliders of active objects whose circle holds the ray's origin in x and y.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
		{
			var hits = new List<RaycastHit>();
			foreach (Component c in Colliders(false))
			{
				var col = (Collider)c;
				if (Distance2D(col.transform.position, origin) <= col.radius)
				{
					hits.Add(new RaycastHit { collider = col });
				}
			}
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return RaycastAll(origin, direction);
		}

		static float Distance2D(Vector3 a, Vector3 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y).magnitude;
		}

		/// <summary>Enabled 3D (or 2D) colliders of active scene objects.</summary>
		static List<Component> Colliders(bool twoD)
		{
			var found = new List<Component>();
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (!twoD && c is Collider col && col.enabled && !c.isDestroyed)
					{
						found.Add(c);
					}
					else if (twoD && c is Collider2D col2 && col2.enabled && !c.isDestroyed)
					{
						found.Add(c);
					}
				}
			}
			return found;
		}

		static bool IsTrigger(Component c) { return c is Collider col ? col.isTrigger : ((Collider2D)c).isTrigger; }
		static float Radius(Component c) { return c is Collider col ? col.radius : ((Collider2D)c).radius; }

		static bool Valid(Component c)
		{
			if (c.isDestroyed || !c.go.activeInHierarchy)
			{
				return false;
			}
			return c is Collider col ? col.enabled : ((Collider2D)c).enabled;
		}

		/// <summary>OnTriggerEnter/Exit (3D) and OnTriggerEnter2D/Exit2D (2D) to both objects, for pairs where one is a trigger.</summary>
		internal static void UpdateTriggers()
		{
			var now = new Dictionary<(int, int), (Component a, Component b)>();
			foreach (bool twoD in new[] { false, true })
			{
				List<Component> all = Colliders(twoD);
				for (int i = 0; i < all.Count; i++)
				{
					for (int j = i + 1; j < all.Count; j++)
					{
						Component a = all[i];
						Component b = all[j];
						if (a.go != (object)b.go && (IsTrigger(a) || IsTrigger(b)) && Distance2D(a.transform.position, b.transform.position) <= Radius(a) + Radius(b))
						{
							now[(a.instanceId, b.instanceId)] = (a, b);
						}
					}
				}
			}
			foreach (var pair in now)
			{
				if (!touching.ContainsKey(pair.Key))
				{
					Notify(pair.Value.a, pair.Value.b, "OnTriggerEnter");
				}
			}
			foreach (var pair in touching)
			{
				if (!now.ContainsKey(pair.Key) && Valid(pair.Value.a) && Valid(pair.Value.b))
				{
					Notify(pair.Value.a, pair.Value.b, "OnTriggerExit");
				}
			}
			touching = now;
		}

		static void Notify(Component a, Component b, string message)
		{
			if (a is Collider2D)
			{
				message += "2D";
			}
			if (Valid(a) && Valid(b))
			{
				Messages.Send(a.go, message, true, b, SendMessageOptions.DontRequireReceiver);
			}
			if (Valid(a) && Valid(b))
			{
				Messages.Send(b.go, message, true, a, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void ResetTriggers()
		{
			touching.Clear();
		}
	}
}
