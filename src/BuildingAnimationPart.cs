using System;
using UnityEngine;

namespace TimeManagerEngine
{
	// One part of a building's animation: a legacy animation or a particle system on a child
	[Serializable]
	public class BuildingAnimationPart
	{
		public Animation animation;
		public ParticleSystem particles;

		public bool isPlaying
		{
			get { return (animation != null && animation.isPlaying) || (particles != null && particles.isPlaying); }
		}

		public void Play()
		{
			if (animation != null)
			{
				animation.Play();
			}
			if (particles != null)
			{
				particles.Play();
			}
		}

		public void Stop()
		{
			if (animation != null)
			{
				animation.Stop();
			}
			if (particles != null)
			{
				particles.Stop();
			}
		}
	}
}
