// Part of the stand-in for UnityEngine.Object.Instantiate: copies an object as Unity's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Clones a GameObject hierarchy; the copies wake at once.</summary>
		internal static GameObject Instantiate(GameObject source, Transform parent, (Vector3 position, Quaternion rotation)? place)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject root = CloneNode(source, null, map, pairs);
			foreach (var pair in pairs)
			{
				CopyFields(pair.from, pair.to, map);
			}
			root.name = source.name + "(Clone)";

			Transform t = root.transform;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			if (place.HasValue)
			{
				t.position = place.Value.position;
				t.rotation = place.Value.rotation;
			}
			else if (parent == null && source.transform.parentTransform != null)
			{
				t.position = source.transform.position;
				t.rotation = source.transform.rotation;
			}
			Engine.WakeTree(root);
			return root;
		}

		static GameObject CloneNode(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				// A new instance: its field initialisers run.
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
				pairs.Add((c, cc));
			}
			foreach (Transform child in source.transform.children)
			{
				CloneNode(child.go, t, map, pairs);
			}
			return copy;
		}

		/// <summary>Copies the serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializable(f.FieldType, true))
					{
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static bool IsSerializable(Type t, bool allowCollections)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return allowCollections && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return allowCollections && IsSerializable(t.GetGenericArguments()[0], false);
			}
			if (t.Namespace == "UnityEngine" && t.IsValueType)
			{
				return true;
			}
			bool system = t.Namespace != null && t.Namespace.StartsWith("System");
			return t.IsDefined(typeof(SerializableAttribute), false) && !system && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
		}

		/// <summary>Objects inside the copied hierarchy are mapped to their copies; plain serializable values are copied deeply.</summary>
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				// A null field stays null in the copy, unlike Unity, whose serializer keeps no
				// null for a [Serializable] class field and so gives the copy a new default
				// instance.
				return null;
			}
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || (type.IsValueType && type.Namespace == "UnityEngine"))
			{
				return value;
			}
			if (value is Array array)
			{
				Array a = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					a.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return a;
			}
			if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					l.Add(CopyValue(item, map));
				}
				return l;
			}
			object result = type.IsValueType ? value : Activator.CreateInstance(type, true);
			// Nested class values are copied to any depth here, whereas Unity's serializer stops
			// at a depth limit of ten.
			CopyFields(value, result, map);
			return result;
		}
	}
}
