// Stand-in for UnityEngine.ScriptableObject (a plain data asset).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			// Only the constructor runs here, whereas Unity's CreateInstance also calls Awake and
			// OnEnable.
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
