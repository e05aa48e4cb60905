/*
 * Relays Wizard animation events to the assigned Wizard, also playing the cast sound when the cast
 * effect spawns.
 */
using UnityEngine;

namespace TimeManagerEngine {
	public class WizardAnimationEvents : MonoBehaviour
	{
		public	Wizard target;

		public void SpawnCastEffect ()
		{
			target.SpawnCastEffect ();
			AudioManager.I.PlaySound (AudioClipId.sound_druid_cast, 0);
		}
		public void CastEffectEnded ()
		{
			target.CastEffectEnded ();
		}
	}
}
