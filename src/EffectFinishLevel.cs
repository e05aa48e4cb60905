/*
 * Starts all its particle systems and waits frame by frame until none is playing. It then holds
 * three seconds before Stop raises OnFinishEffect.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectFinishLevel : EffectBase
	{
		public ParticleSystem[] particleSystems;
		
		
		public override void Play()
		{
			base.Play();
			foreach( ParticleSystem ps in particleSystems )
			{
				ps.Play();
			}
			StartCoroutine( EI_Playing() );
		}
		
		private IEnumerator EI_Playing()
		{
			bool			isFinish = false;
			
			while( !isFinish )
			{
				isFinish = true;
				
				// One system still playing is enough to keep waiting, so the loop breaks early.
				foreach( ParticleSystem ps in particleSystems )
				{
					if( ps.isPlaying )
					{
						isFinish = false;
						break;
					}
				}
				yield return 0;
			}
			yield return new WaitForSeconds( 3f );
			Stop();
		}
	}
}
