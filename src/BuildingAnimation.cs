/*
 * Plays all cycle parts together, then each Update waits until none is playing before counting a
 * cycle and either ending it after Stop, finishing after repeatCount cycles, or starting the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// Plays a building's parts repeatCount times, then raises event_finished; -1 means the building has no animation
	public class BuildingAnimation : MonoBehaviour
	{
		public int repeatCount = 1;
		public List<BuildingAnimationPart> cycleParts = new List<BuildingAnimationPart>();

		public event Action<BuildingAnimation> event_finished;

		private bool isRunning;
		private bool isStopping;
		private int playedCycles;

		public void Play()
		{
			if (repeatCount < 0)
			{
				return;
			}

			isRunning = true;
			isStopping = false;
			playedCycles = 0;
			PlayCycle();
		}

		// Lets the current cycle end and plays no more
		public void Stop()
		{
			isStopping = true;
		}

		public void StopImmediately()
		{
			isRunning = false;
			isStopping = false;
			foreach (BuildingAnimationPart part in cycleParts)
			{
				part.Stop();
			}
		}

		private void PlayCycle()
		{
			foreach (BuildingAnimationPart part in cycleParts)
			{
				part.Play();
			}
		}

		private void Update()
		{
			if (!isRunning || cycleParts.Any(a => a.isPlaying))
			{
				return;
			}

			playedCycles++;

			// Ending through Stop raises no event_finished.
			if (isStopping)
			{
				isRunning = false;
				isStopping = false;
			}
			else if (playedCycles >= repeatCount)
			{
				isRunning = false;
				if (event_finished != null)
				{
					event_finished(this);
				}
			}
			else
			{
				PlayCycle();
			}
		}
	}
}
