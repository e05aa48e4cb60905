/*
 * Starts every listed particle system and animation. A coroutine then polls them once per frame
 * and calls Stop once none is still playing.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectDefault : EffectBase
	{
		public ParticleSystem[] particleSystems;
		public Animation[] animations;
		
		public override void Play()
		{
			base.Play();
			foreach( ParticleSystem ps in particleSystems )
			{
				ps.Play();
			}
			foreach( Animation anim in animations )
			{
				anim.Play();
			}
			StartCoroutine( EI_Playing() );
		}
		
		private IEnumerator EI_Playing()
		{
			bool			isFinish = false;
			
			// With both arrays empty, the first pass finds nothing playing, so Stop runs on the
			// frame after Play.
			while( !isFinish )
			{
				isFinish = true;
				
				foreach( ParticleSystem ps in particleSystems )
				{
					if( ps.isPlaying )
					{
						isFinish = false;
						break;
					}
				}
				
				foreach( Animation anim in animations )
				{
					if( anim.isPlaying )
					{
						isFinish = false;
						break;
					}
				}
				yield return 0;
			}
			Stop();
		}
	}
}
