using UnityEngine;

namespace TimeManagerEngine
{
	// A behaviour of which one copy lives for the whole run: it survives scene loads and a later copy removes itself.
	public class wqGlobalSingletonBehaviour<T> : MonoBehaviour where T : wqGlobalSingletonBehaviour<T>
	{
		static T instance;

		// The living copy (found in the scene if it has not awoken yet).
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

		protected virtual void Awake()
		{
			if (instance != null && !ReferenceEquals(instance, this))
			{
				Destroy(this);
				return;
			}

			instance = (T)this;
			DontDestroyOnLoad(transform.root.gameObject);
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
			if (ReferenceEquals(instance, this))
			{
				DoDestroy();
				instance = null;
			}
		}
	}
}
