/*
 * Serializable record pairing an AudioClipId with a clip and a playback volume, set in the
 * inspector and exposed only through read-only getters.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    [Serializable]
    public class AudioClipEntity
    {
        [SerializeField] private AudioClipId id;
        [SerializeField] private AudioClip targetAudioClip;
        /// <summary>
        /// Defaults to 1.0 unless set in the inspector.
        /// </summary>
        [SerializeField] private float volume = 1.0f;

        public AudioClipId Id { get { return id; } }
        public AudioClip TargetAudioClip { get { return targetAudioClip; } }
        public float Volume { get { return volume; } }
    }
}
