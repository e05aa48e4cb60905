/*
 * Plays pooled sound effects and a single music track on AudioSources added to this GameObject.
 * DoAwake builds one id-to-entity dictionary that every playback method looks up. Each sound
 * borrows a source from freeSoundSources, and a coroutine returns the source after the clip's
 * length. Only one music coroutine runs at a time: PlayMusic and PlayExtrasMusic store theirs in
 * musicCoroutine, PlayGameMusic starts a level-based playlist by name and sets
 * gameMusicPlayingNow, and each kind stops the other before it starts. Volumes scale each entity's
 * Volume by the player's percentage settings.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        [SerializeField] private List<AudioClipEntity> soundAudioClipEntities;
        [SerializeField] private List<AudioClipEntity> musicAudioClipEntities;

        /// <summary>
        /// Idle sources ready for reuse. The pool grows by one whenever a sound starts with no free
        /// source.
        /// </summary>
        private List<AudioSource> freeSoundSources = new List<AudioSource>();
        private AudioSource musicSource;
        private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities;
        /// <summary>
        /// Entity of the music clip last started. It stays null until music first plays, and
        /// UpdateMusic and both fades read their target volume from it.
        /// </summary>
        private AudioClipEntity currentPlayingMusicClip;
        [SerializeField]
        private List<AudioClipId> gameMusicIds;

        private const int MIN_MUSIC_CLIPS_IN_ROW = 1;
        private const int MAX_MUSIC_CLIPS_IN_ROW = 1;
        private const int SILENCE_TIME_SECONDS = 0;
        /// <summary>
        /// This value is negative, so the fade loops below never run: 0 &lt;= -0.001 is false, and
        /// each fade sets its end volume at once. It also lengthens the wait per clip: a 120 s clip
        /// waits 120.002 s.
        /// </summary>
        private const float FADE_TIME_SECONDS = -0.001f;

        private bool gameMusicPlayingNow = false;
        private Coroutine musicCoroutine;



        /// <summary>
        /// Recomputes music volume from the percentage setting; MusicVolume 80 and clip Volume 0.5
        /// give 0.4. Does nothing before any music has started.
        /// </summary>
        public void UpdateMusic()
        {
            if (currentPlayingMusicClip != null)
            {
                musicSource.volume = Player.Instance.MusicVolume / 100.0f * currentPlayingMusicClip.Volume;
            }
        }

        public override void DoAwake()
        {
            base.DoAwake();
            Player.I.event_music_volume_changed += UpdateMusic;
            this.gameObject.AddComponent<AudioListener>();
            musicSource = CreateNewAudioSource();
            // Dictionary.Add throws on a repeated key, so ids must be unique across the sound and
            // music lists combined.
            this.cachedAudioClipEntities = new Dictionary<AudioClipId, AudioClipEntity>();
            if (soundAudioClipEntities != null)
            {
                foreach (var clipEntity in soundAudioClipEntities)
                {
                    this.cachedAudioClipEntities.Add(clipEntity.Id, clipEntity);
                }
            }
            if (musicAudioClipEntities != null)
            {
                foreach (var clipEntity in musicAudioClipEntities)
                {
                    this.cachedAudioClipEntities.Add(clipEntity.Id, clipEntity);
                }
            }
        }

        private AudioSource CreateNewAudioSource()
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            source.loop = false;
            return source;
        }

        public void PlaySound(AudioClipId soundId, float delay = 0f)
        {
            // Any non-zero delay reschedules the call through PlaySoundDelayed, which calls back
            // with delay 0.
            if (delay.Equals(0f) == false)
            {
                this.StartCoroutine(PlaySoundDelayed(soundId, delay));
                return;
            }

            if (this.freeSoundSources.Count == 0)
            {
                this.freeSoundSources.Add(CreateNewAudioSource());
            }

            // Takes the first free source out of the pool. An unknown id puts it straight back.
            AudioSource source = this.freeSoundSources[0];
            this.freeSoundSources.Remove(source);

            if (this.cachedAudioClipEntities.ContainsKey(soundId) == false)
            {
                this.freeSoundSources.Add(source);
                return;
            }
            source.clip = this.cachedAudioClipEntities[soundId].TargetAudioClip;

            // Volume is the entity's Volume times SoundVolume / 100, halved for sound_produce_food
            // and doubled for sound_worker_start_walk. Volume 0.8 at SoundVolume 50 gives 0.4, or
            // 0.2 for produce_food.
            if (soundId == AudioClipId.sound_produce_food)
            {
                source.volume = this.cachedAudioClipEntities[soundId].Volume * 0.5f * (Player.Instance.SoundVolume / 100.0f);
            }
            else if (soundId == AudioClipId.sound_worker_start_walk)
            {
                source.volume = this.cachedAudioClipEntities[soundId].Volume * 2f * (Player.Instance.SoundVolume / 100.0f);
            }
            else
            {
                source.volume = this.cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume / 100.0f);
            }

            source.Play();

            // The source stays out of the pool for the clip's length; then
            // MakeSoundAudioSourceFree stops it and returns it.
            this.StartCoroutine(MakeSoundAudioSourceFree(source, this.cachedAudioClipEntities[soundId].TargetAudioClip.length));
        }

        private IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);
            source.Stop();

            this.freeSoundSources.Add(source);
        }

        private IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
        {
            yield return new WaitForSeconds(delay);

            this.PlaySound(soundId);
        }

        /// <summary>
        /// Plays the music specified by given id. If that music is already playing, returns immediately.
        /// </summary>
        public void PlayMusic(AudioClipId musicId)
        {
            Debug.Log(musicId);
            // An unknown id skips this check and still restarts the music coroutine.
            if (this.cachedAudioClipEntities.ContainsKey(musicId) && this.currentPlayingMusicClip == this.cachedAudioClipEntities[musicId])
            {
                return;
            }

            if (this.musicCoroutine != null)
            {
                this.StopCoroutine(this.musicCoroutine);
            }
            this.musicCoroutine = this.StartCoroutine(this.PlayingMusic(musicId));
        }

        /// <summary>
        /// Unlike PlayMusic, this restarts playback even when the same clip is current.
        /// </summary>
        public void PlayExtrasMusic(AudioClipId musicId)
        {
            if (this.musicCoroutine != null)
            {
                this.StopCoroutine(this.musicCoroutine);
            }
            this.musicCoroutine = this.StartCoroutine(this.PlayingMusic(musicId));
        }

        private IEnumerator PlayingMusic(AudioClipId musicId)
        {
            if (this.gameMusicPlayingNow)
            {
                // The string overload matches the by-name StartCoroutine in PlayGameMusic.
                // Clearing the flag lets PlayGameMusic start again later.
                this.StopCoroutine("PlayingGameMusic");
                this.gameMusicPlayingNow = false;
            }

            // Lowers the previous clip's volume before switching.
            if (this.currentPlayingMusicClip != null)
            {
                yield return this.StartCoroutine(this.MusicFadeIn());
            }
            while (true)
            {
                // Each pass restarts the clip at volume 0, raises it, waits out its length and
                // lowers it, repeating until stopped. An unknown id with nothing played before
                // ends the coroutine. If an earlier clip is current, no clip is restarted and the
                // loop only waits that clip's length.
                if (this.cachedAudioClipEntities.ContainsKey(musicId))
                {
                    this.currentPlayingMusicClip = this.cachedAudioClipEntities[musicId];
                    this.musicSource.clip = this.currentPlayingMusicClip.TargetAudioClip;
                    this.musicSource.volume = 0.0f;
                    this.musicSource.Play();
                }
                else if (this.currentPlayingMusicClip == null)
                {
                    yield break;
                }

                yield return this.StartCoroutine(this.MusicFadeOut());
                yield return new WaitForSeconds(this.currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);
                yield return this.StartCoroutine(this.MusicFadeIn());
            }
        }

        public void PlayGameMusic()
        {
            this.StartCoroutine("PlayingGameMusic");
        }

        private IEnumerator PlayingGameMusic()
        {
            // A second PlayGameMusic call exits here while the playlist is running.
            if (this.gameMusicPlayingNow)
            {
                yield break;
            }

            // Stops any PlayMusic or PlayExtrasMusic loop and lowers its volume before the
            // playlist starts.
            if (this.musicCoroutine != null)
            {
                this.StopCoroutine(this.musicCoroutine);
                yield return this.StartCoroutine(this.MusicFadeIn());
                this.musicCoroutine = null;
            }

            this.gameMusicPlayingNow = true;

            while (true)
            {
                List<AudioClipId> goingPlayMusicClips = new List<AudioClipId> ();
                int music_count = 0;
                // Picks one clip by CurrentLevel and queues 1000 copies of it. Level 30 gives
                // music_03, level 54 gives music_02, and levels above 60 fall through to music_03.
                // The level is read again only after the whole list has played.
                if (Player.I.CurrentLevel <= 12 )
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_comics);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel <= 24)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_02);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel <= 37)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_03);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel <= 52)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_01);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_02);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_01);
                        music_count++;
                    }
                }
                else if (Player.I.CurrentLevel == 58 || Player.I.CurrentLevel == 59 || Player.I.CurrentLevel == 60)
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_comics);
                        music_count++;
                    }
                }
                else
                {
                    while (music_count < 1000)
                    {
                        goingPlayMusicClips.Add(AudioClipId.music_03);
                        music_count++;
                    }
                }

                foreach (var musicClip in goingPlayMusicClips)
                {
                    // The dictionary indexer throws if a chosen clip id was not cached in DoAwake.
                    this.currentPlayingMusicClip = this.cachedAudioClipEntities[musicClip];
                    this.musicSource.clip = this.currentPlayingMusicClip.TargetAudioClip;
                    this.musicSource.volume = 0.0f;
                    this.musicSource.Play();
                    yield return this.StartCoroutine(this.MusicFadeOut());
                    yield return new WaitForSeconds(this.currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);
                    yield return this.StartCoroutine(this.MusicFadeIn());
                }

                yield return new WaitForSeconds(SILENCE_TIME_SECONDS);
            }
        }

        /// <summary>
        /// Lowers music volume from the current setting toward 0. Delta grows from 0 to the full
        /// volume as elapsed time reaches FADE_TIME_SECONDS, and the volume ends at 0.
        /// </summary>
        private IEnumerator MusicFadeIn()
        {
            float elapsedTime = 0.0f;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float cachedVolume = this.currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
                float delta = elapsedTime / FADE_TIME_SECONDS * cachedVolume;
                this.musicSource.volume = Mathf.MoveTowards(cachedVolume, 0.0f, delta);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            this.musicSource.volume = 0.0f;
        }

        /// <summary>
        /// Raises the volume from its starting value to the clip's target. The target is recomputed
        /// each frame, so a volume change during the fade is followed.
        /// </summary>
        private IEnumerator MusicFadeOut()
        {
            float elapsedTime = 0.0f;
            float cachedVolume = this.musicSource.volume;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float targetVolume = this.currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
                float delta = elapsedTime / FADE_TIME_SECONDS * Mathf.Abs(cachedVolume - targetVolume);
                this.musicSource.volume = Mathf.MoveTowards(cachedVolume, targetVolume, delta);
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            this.musicSource.volume = this.currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
        }

        public void PlayExtrasMusicByID(int id)
        {
            // Maps id to a musicAudioClipEntities index: 0 to 2, 1 to 3, 2 to 4, 3 to 1, 4 to 0.
            // Ids outside 0 to 4 fall outside the array.
            int[] arr = { 2, 3, 4, 1,0};
            PlayExtrasMusic(this.musicAudioClipEntities[arr[id]].Id);
        }
        /// <summary>
        /// Only replaces the entity used for volume calculations; it does not change what the music
        /// source plays.
        /// </summary>
        public void SetCurAudioExtras(int id)
        {
            currentPlayingMusicClip = this.musicAudioClipEntities[id];
        }
    }
}
