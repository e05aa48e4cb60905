// Stand-in for UnityEngine.Events.UnityEvent: listeners added in code, and persistent ones (target object and method name) added by the host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[Serializable]
		internal class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		[SerializeField]
		List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		/// <summary>Host: Invoke calls target's parameterless method of that name (public or not); copies made by Instantiate call the copy.</summary>
		public void AddPersistentListener(Object target, string methodName)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
		}

		/// <summary>Calls to destroyed targets are skipped, as Unity does.</summary>
		internal void InvokePersistent()
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
			{
				if (call.target == null)
				{
					continue;
				}
				MethodInfo m = null;
				for (Type t = call.target.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethod(call.methodName, flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				try
				{
					m.Invoke(call.target, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized]
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		/// <summary>Persistent listeners first, then the ones added in code.</summary>
		public void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}
}
