/*
 * Plays one particle system and polls it once per frame until it stops. It then waits two more
 * seconds and calls Stop, which raises the finish event.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectBuildingLevelUp : EffectBase
	{
		public ParticleSystem particleSys;
		
		
		public override void Play()
		{
			base.Play();
			particleSys.Play();
			StartCoroutine( EI_Playing() );
		}
		
		private IEnumerator EI_Playing()
		{
			bool			isFinish = false;
			
			while( !isFinish )
			{
				isFinish = true;
				
				if( particleSys.isPlaying )
				{
					isFinish = false;
				}
				yield return 0;
			}
			yield return new WaitForSeconds( 2f );
			Stop();
		}
	}
}
