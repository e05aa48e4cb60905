// Stand-in for UnityEngine.Animation (legacy) and AnimationClip: a clip plays for its length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Seconds; set by the host.</summary>
		public float length { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		[Serializable]
		internal class Entry
		{
			public string name;
			public AnimationClip clip;
		}

		/// <summary>The default clip.</summary>
		public AnimationClip clip;

		[SerializeField]
		List<Entry> clips = new List<Entry>();

		AnimationClip playing;
		float time;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.RemoveAll(e => e.name == newName);
			clips.Add(new Entry { name = newName, clip = clip });
		}

		/// <summary>Plays `clip`, or else the first one added.</summary>
		public bool Play()
		{
			AnimationClip c = clip != null ? clip : clips.Count > 0 ? clips[0].clip : null;
			if (c == null)
			{
				return false;
			}
			playing = c;
			time = 0f;
			return true;
		}

		public bool Play(string animation)
		{
			Entry e = clips.Find(x => x.name == animation);
			if (e == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = e.clip;
			time = 0f;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public bool isPlaying { get { return playing != null; } }

		internal override void EngineDisable()
		{
			Stop();
		}

		internal override void EngineAdvance(float dt)
		{
			if (playing != null)
			{
				time += dt;
				// In this stub every clip stops after its length, whatever its wrap mode; in Unity
				// a looping clip keeps isPlaying true until it is stopped.
				if (time >= playing.length)
				{
					playing = null;
				}
			}
		}
	}
}
