/*
 * Builds the loader scene's objects: the global player, profile, timer and project settings
 * objects, then an AudioManager with one clip entry per AudioClipId, then the logo and loader
 * scripts. Fields are set through Kit.Set by field name, so a renamed field has to be renamed in
 * these strings too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The first scene: the global objects, the logo and the game's loader script.
		static void Loader()
		{
			Kit.Make<Player>("Player");
			Kit.Make<PlayerProfile>("PlayerProfile");
			Kit.Make<AppTimer>("AppTimer");

			var settings = Kit.Make<ProjectSettings>("ProjectSettings");
			Kit.Set(settings, "copyright", "(c) Time Manager Engine");
			Kit.Set(settings, "isTrophiesEnabled", true);
			Kit.Set(settings, "showLocalizedGameName", true);
			Kit.Set(settings, "isCheatEnabled", Game.Cheats);
			Kit.Set(settings, "cursorTexture", new Texture2D(4, 4));

			var audio = Kit.Obj("AudioManager").AddComponent<AudioManager>();
			var sounds = new List<AudioClipEntity>();
			var music = new List<AudioClipEntity>();
			foreach (AudioClipId id in Enum.GetValues(typeof(AudioClipId)))
			{
				var entity = new AudioClipEntity();
				Kit.Set(entity, "id", id);
				// A clip counts as music only if its id's name starts with "music_". Music clips
				// are made with 60 and other clips with 1, and each clip goes into the list that
				// matches.
				bool isMusic = id.ToString().StartsWith("music_");
				Kit.Set(entity, "targetAudioClip", Kit.Audio(id.ToString(), isMusic ? 60f : 1f));
				// AudioManager doubles the worker's walk, so its clip is set at half volume.
				if (id == AudioClipId.sound_worker_start_walk) Kit.Set(entity, "volume", 0.5f);
				(isMusic ? music : sounds).Add(entity);
			}
			Kit.Set(audio, "soundAudioClipEntities", sounds);
			Kit.Set(audio, "musicAudioClipEntities", music);
			Kit.Set(audio, "gameMusicIds", new List<AudioClipId> { AudioClipId.music_01, AudioClipId.music_02, AudioClipId.music_03 });
			Kit.FillLater(audio);

			Kit.Make<LogoLoader>("Logo");
			Kit.Make<Loader>("Loader");
		}
	}
}
