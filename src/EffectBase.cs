/*
 * Base effect component. Play raises OnStartEffect, then marks the effect as playing. Stop raises
 * OnFinishEffect, then clears the flag, so finish handlers still read IsPlaying as true.
 * Subclasses override Play and call Stop when their own playback ends.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectBase : MonoBehaviour
	{
		public delegate void EffectAction();
		
		//
		// Events
		//
		public event EffectAction OnStartEffect;
		public event EffectAction OnFinishEffect;
		
		private bool isPlaying = false;
		private bool isCanFinishLevel = true;
		
		public bool IsPlaying {
			get { return isPlaying; }
		}
		
		public bool IsCanFinishLevel {
			get { return isCanFinishLevel; }
		}
		
		public virtual void Play()
		{
			if( OnStartEffect != null ) {
				OnStartEffect();
			}
			isPlaying = true;
		}
		
		public virtual void Stop()
		{
			if( OnFinishEffect != null ) {
				OnFinishEffect();
			}
			isPlaying = false;
		}
	}
}
