// Stand-in for UnityEngine.Component (plus the engine's internal lifecycle hooks).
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

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		#endregion
	}
}
