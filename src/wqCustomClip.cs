using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	// Plays a clip of the legacy Animation on the same object and tells when it has finished.
	public class wqCustomClip : MonoBehaviour
	{
		// The clip that Play() plays; empty plays the Animation's default clip.
		public string clipName;

		Animation clipAnimation;
		Coroutine playing;
		Action onFinished;

		public bool IsPlaying
		{
			get { return playing != null; }
		}

		protected virtual void Awake()
		{
			clipAnimation = GetComponent<Animation>();
		}

		public void Play()
		{
			Play(clipName, null);
		}

		// Plays the named clip, then calls finished; with no such clip to play it finishes at once.
		public void Play(string name, Action finished)
		{
			Stop();
			onFinished = finished;

			bool started = false;
			if (clipAnimation != null && gameObject.activeInHierarchy)
			{
				started = string.IsNullOrEmpty(name) ? clipAnimation.Play() : clipAnimation.Play(name);
			}

			if (started && clipAnimation.isPlaying)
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
				if (clipAnimation != null)
				{
					clipAnimation.Stop();
				}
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
			if (finished != null)
			{
				finished();
			}
		}
	}
}
