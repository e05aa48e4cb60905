using UnityEngine;

namespace TimeManagerEngine
{
	// A behaviour of which one copy lives in the scene; it goes with the scene.
	public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : wqLocalSingletonBehaviour<T>
	{
		static T instance;

		// The scene's copy (found in the scene if it has not awoken yet).
		public static T I
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}

		public static T Instance
		{
			get { return I; }
		}

		// True while the scene's copy is alive.
		public static bool Inited
		{
			get { return instance != null; }
		}

		protected virtual void Awake()
		{
			instance = (T)this;
			DoAwake();
		}

		public virtual void DoAwake()
		{
		}

		public virtual void DoDestroy()
		{
		}

		public virtual void OnDestroy()
		{
			DoDestroy();
			if (ReferenceEquals(instance, this))
			{
				instance = null;
			}
		}
	}
}
