/*
 * Relays the Fireman's animation events to the assigned Fireman, one call per event.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class FiremanAnimationEvents : MonoBehaviour 
	{
		/// <summary>
		/// Must be assigned before any event fires.
		/// </summary>
		public Fireman target;
		
		public void OnHitCompleted()
		{
			target.HitCompleted();
		}
		
		public void OnHitStarted()
		{
			target.HitStarted();
		}
		
		public void OnHonkCompleted () 
		{
			target.HonkFinished();
		}
		
		public void OnThrowCompleted () 
		{
			target.WaterThrowCompleted ();
		}
	}
}
