// Stand-ins for UnityEngine.AudioSource, AudioClip and AudioListener: a clip plays for its length; the sound output is one
// line a start, with the clip's name and the volume it plays at when the frame ends.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Seconds; set by the host.</summary>
		public float length { get; set; } = 1f;
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		bool m_Loop;
		[SerializeField]
		float m_Volume = 1f;

		bool playing;
		bool paused;
		bool starting;
		float position;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying { get { return playing && !paused; } }

		public void Play()
		{
			if (m_Clip == null || !enableCalled)
			{
				return;
			}
			playing = true;
			paused = false;
			position = 0f;
			starting = true;
		}

		public void Stop()
		{
			Report();
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			paused = playing;
		}

		public void UnPause()
		{
			paused = false;
		}

		/// <summary>As Unity's default playOnAwake: the clip plays when the source is enabled.</summary>
		internal override void EngineEnable()
		{
			Play();
		}

		internal override void EngineDisable()
		{
			Stop();
		}

		void Report()
		{
			if (starting)
			{
				starting = false;
				Engine.Log("play " + m_Clip.name + " volume " + m_Volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		internal override void EngineAdvance(float dt)
		{
			Report();
			if (!playing || paused)
			{
				return;
			}
			position += dt;
			if (position >= m_Clip.length)
			{
				if (m_Loop)
				{
					position %= m_Clip.length;
				}
				else
				{
					playing = false;
				}
			}
		}
	}
}
