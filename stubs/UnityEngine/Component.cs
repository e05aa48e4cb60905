// Stand-in for UnityEngine.Component (plus the engine's internal lifecycle hooks).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		// Lifecycle state kept by the engine.
		internal bool awoken;
		internal bool enableCalled;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return (object)go == null ? null : go.transform; } }

		#region Engine hooks

		/// <summary>Whether the component counts as enabled (Behaviour.enabled).</summary>
		internal virtual bool IsEnabled { get { return true; } }

		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineStart() { }
		internal virtual void EngineUpdate() { }
		internal virtual void EngineDestroy() { }

		/// <summary>Animators, animations, particles and audio move on by dt each frame while active.</summary>
		internal virtual void EngineAdvance(float dt) { }

		#endregion

		#region Forwarded to the GameObject

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		#endregion
	}
}
