// Stand-in for UnityEngine.Object (destroyed objects compare equal to null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;

		internal readonly int instanceId = ++nextId;
		internal bool isDestroyed;
		string objectName = "";

		/// <summary>For a component, the name of its GameObject.</summary>
		public string name
		{
			get { return this is Component c && (object)c.go != null ? c.go.name : objectName; }
			set
			{
				if (this is Component c && (object)c.go != null)
				{
					c.go.name = value;
				}
				else
				{
					objectName = value ?? "";
				}
			}
		}

		internal static bool Alive(Object o)
		{
			return (object)o != null && !o.isDestroyed;
		}

		#region Null semantics

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !Alive(x);
			bool yNull = !Alive(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return Alive(exists);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !Alive(this);
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		#endregion

		#region Instantiate

		// The scripts instantiate GameObjects only.
		public static T Instantiate<T>(T original) where T : Object
		{
			// Any original other than a GameObject fails this cast with InvalidCastException,
			// whereas Unity also takes a component, clones its GameObject and returns the copy's
			// matching component.
			return (T)(Object)Cloner.Instantiate((GameObject)(Object)original, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)(Object)Cloner.Instantiate((GameObject)(Object)original, parent, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Cloner.Instantiate((GameObject)(Object)original, null, (position, rotation));
		}

		#endregion

		#region Destroy and find

		/// <summary>Destroyed at the end of the frame (after t seconds).</summary>
		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyLater(obj, t);
		}

		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		// The scripts keep GameObjects only.
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keepOnLoad = true;
		}

		/// <summary>Active scene objects only, in creation order.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type))
			{
				return o;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (Object o in Engine.FindAll(typeof(T)))
			{
				found.Add((T)o);
			}
			return found.ToArray();
		}

		#endregion
	}
}
