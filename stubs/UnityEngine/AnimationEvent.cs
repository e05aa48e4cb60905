// Stand-in for UnityEngine.AnimationEvent (a method called by name when a clip reaches its time).
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;

		/// <summary>For Instantiate's copies.</summary>
		public AnimationEvent()
		{
		}

		public AnimationEvent(float time, string functionName)
		{
			this.time = time;
			this.functionName = functionName;
		}
	}
}
