// Stand-in for UnityEngine.GameObject (active state, components, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;
		internal bool keepOnLoad;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		#region Active state

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentTransform)
				{
					if (!t.go.active)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>True for a prefab (Engine.Prefab) and everything under it.</summary>
		internal bool IsAsset
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentTransform)
				{
					if (t.go.isAsset)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object ignores the call here, unlike Unity, which throws
			// MissingReferenceException when a destroyed GameObject is used.
			if (value == active || isDestroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Engine.HierarchyActiveChanged(this, was);
		}

		#endregion

		#region Components

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the [RequireComponent] types first; Awake and OnEnable at once on an active object.</summary>
		public Component AddComponent(Type componentType)
		{
			// Nothing rejects a destroyed object here, whereas Unity throws
			// MissingReferenceException instead of adding to it.
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.WakeComponent(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.isDestroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.isDestroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.isDestroyed)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>Depth first, self included; active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in transform.children)
			{
				found = child.go.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>Self first, then up the parents; active objects only.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentTransform)
			{
				if (t.go.activeInHierarchy)
				{
					T c = t.go.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default(T);
		}

		#endregion

		#region Messages

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, false, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, true, value, options);
		}

		#endregion
	}
}
