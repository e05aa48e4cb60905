/*
 * Receives worker animation events and plays the matching sound. The hammer and axe events also
 * ask the Worker to spawn their visual effects, while the pick and take events only play a sound.
 */
using UnityEngine;

namespace TimeManagerEngine {
	public class WorkerAnimationEvents : MonoBehaviour
	{
		public	Worker target;

		public void Spawn_PickEffect ()
		{
			AudioManager.I.PlaySound (AudioClipId.sound_worker_mine, 0);
		}
		public void Spawn_HummerEffect ()
		{
			target.Spawn_HummerEffect ();
			AudioManager.I.PlaySound (AudioClipId.sound_worker_build, 0);
		}
		public void Spawn_AxeEffect ()
		{
			target.Spawn_AxeEffect ();
			AudioManager.I.PlaySound (AudioClipId.sound_worker_cut, 0);
		}
		public void Spawn_TakeEffect ()
		{
			AudioManager.I.PlaySound (AudioClipId.sound_farming_resources, 0);
		}
	}
}
