using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	// Plays a clip of the legacy Animation on the same object and tells when it has finished.
	public class wqCustomClip : MonoBehaviour
	{
		Animation clipAnimation;
		Coroutine playing;
		Action onFinished;

		protected virtual void Awake()
		{
			clipAnimation = GetComponent<Animation>();
		}

		// Plays the named clip, then calls finished; with no such clip it finishes at once.
		public void Play(string name, Action finished)
		{
			Stop();
			onFinished = finished;

			if (clipAnimation.Play(name))
			{
				playing = StartCoroutine(WaitForClip());
			}
			else
			{
				Finish();
			}
		}

		// Stops the clip without telling that it has finished.
		public void Stop()
		{
			if (playing != null)
			{
				StopCoroutine(playing);
				playing = null;
				clipAnimation.Stop();
			}
			onFinished = null;
		}

		IEnumerator WaitForClip()
		{
			while (clipAnimation.isPlaying)
			{
				yield return null;
			}
			playing = null;
			Finish();
		}

		void Finish()
		{
			Action finished = onFinished;
			onFinished = null;
			finished();
		}
	}
}
