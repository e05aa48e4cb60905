// Stand-in for UnityEngine.ParticleSystem: plays for its duration (no particles).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Emits nothing: Play starts a timer and isPlaying ends after duration, whereas Unity's
	/// looping systems keep playing.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		[SerializeField]
		float m_Duration = 1f;
		[SerializeField]
		bool m_PlayOnAwake = true;
		[SerializeField]
		float m_StartRotation;

		bool playing;
		float time;

		/// <summary>Seconds; set by the host (1 by default).</summary>
		public float duration
		{
			get { return m_Duration; }
			set { m_Duration = value; }
		}

		public bool playOnAwake
		{
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
		}

		[Obsolete("startRotation property is deprecated. Use main.startRotation instead.")]
		public float startRotation
		{
			get { return m_StartRotation; }
			set { m_StartRotation = value; }
		}

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			time = 0f;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Clear()
		{
		}

		internal override void EngineEnable()
		{
			if (m_PlayOnAwake)
			{
				Play();
			}
		}

		internal override void EngineDisable()
		{
			playing = false;
		}

		internal override void EngineAdvance(float dt)
		{
			if (playing)
			{
				time += dt;
				playing = time < m_Duration;
			}
		}
	}
}
