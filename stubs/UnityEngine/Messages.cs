// Part of the UnityEngine stand-in: finds and calls message methods (Awake, Update, SendMessage targets) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<(Type, string), List<MethodInfo>> candidates = new Dictionary<(Type, string), List<MethodInfo>>();

		/// <summary>Methods of that name with at most one parameter, most-derived class first (private ones too).</summary>
		static List<MethodInfo> Candidates(Type type, string name)
		{
			if (!candidates.TryGetValue((type, name), out List<MethodInfo> list))
			{
				list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						{
							list.Add(m);
						}
					}
				}
				candidates[(type, name)] = list;
			}
			return list;
		}

		/// <summary>With a value: the one-parameter method that takes it, else the parameterless one. Without: the parameterless one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool hasValue, object value)
		{
			List<MethodInfo> list = Candidates(type, name);
			if (hasValue)
			{
				foreach (MethodInfo m in list)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
					{
						return m;
					}
				}
			}
			foreach (MethodInfo m in list)
			{
				if (m.GetParameters().Length == 0)
				{
					return m;
				}
			}
			return null;
		}

		/// <summary>Calls m; an exception is logged, as Unity does, and the game goes on.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Calls the parameterless method of that name (the most-derived one), if there is one.</summary>
		internal static object CallLifecycle(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false, null);
			return m == null ? null : Call(c, m, null);
		}

		/// <summary>SendMessage: every MonoBehaviour of an active object; IEnumerator methods start as coroutines.</summary>
		internal static void Send(GameObject go, string name, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			if (Object.Alive(go) && go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.isDestroyed)
					{
						continue;
					}
					MethodInfo m = FindMethod(c.GetType(), name, hasValue, value);
					if (m == null)
					{
						continue;
					}
					received = true;
					if (Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine)
					{
						mb.StartCoroutine(routine);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		/// <summary>An animation event: the parameterless method of that name on the object's MonoBehaviours.</summary>
		internal static void SendAnimationEvent(GameObject go, AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.isDestroyed)
				{
					continue;
				}
				MethodInfo m = FindMethod(c.GetType(), e.functionName, false, null);
				if (m == null)
				{
					continue;
				}
				received = true;
				if (Call(c, m, null) is IEnumerator routine)
				{
					mb.StartCoroutine(routine);
				}
			}
			if (!received)
			{
				Debug.LogError("AnimationEvent '" + e.functionName + "' on animation has no receiver! Are you missing a component?");
			}
		}
	}
}
