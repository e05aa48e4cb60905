using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// The player: the selected profile's progress, the settings, and the resources of the level being played.
	// Profiles, progress and settings live in PlayerProfile.data; the level's resources are not saved.
	public class Player : wqGlobalSingletonBehaviour<Player>
	{
		ResourcesAmount resourcesHave = new ResourcesAmount();
		// The progress used while no profile is selected; never saved.
		PlayerProfileEntry guestProfile = new PlayerProfileEntry();

		public event Action event_sound_volume_changed;
		public event Action event_music_volume_changed;
		public event Action event_tutorial_enabled_changed;
		public event Action<string> event_selectedIdChanged;
		public event Action<ResourcesAmount> event_resourcesAmountChanged;

		// The scene that the Loader scene goes on to.
		public string NextScene { get; set; } = "MainMenu";

		// Stars earned in the level being played.
		public int currStarsAmount { get; set; }

		#region Profiles

		PlayerProfileData Data
		{
			get { return PlayerProfile.I.data; }
		}

		PlayerProfileEntry Profile
		{
			get { return Data.selectedId >= 0 ? Data.ids[Data.selectedId] : guestProfile; }
		}

		// The profiles' names.
		public List<string> Ids
		{
			get { return Data.ids.Select(entry => entry.name).ToList(); }
		}

		// The selected profile's name, null when there is none.
		public string SelectedId
		{
			get { return Data.selectedId >= 0 ? Data.ids[Data.selectedId].name : null; }
		}

		// Adds a profile and selects it.
		public void AddPlayer(string playerName)
		{
			Data.ids.Add(new PlayerProfileEntry { name = playerName });
			SelectPlayer(playerName);
		}

		public void SelectPlayer(string playerName)
		{
			Data.selectedId = Data.ids.FindIndex(entry => entry.name == playerName);
			Save();
			RaiseSelectedIdChanged();
		}

		// Deletes the selected profile (one is always left); the first one is selected.
		public void DeletePlayer()
		{
			Data.ids.RemoveAt(Data.selectedId);
			Data.selectedId = 0;
			Save();
			RaiseSelectedIdChanged();
		}

		#endregion

		#region Progress

		public int CurrentLevel
		{
			get { return Profile.currentLevel; }
			set { Profile.currentLevel = Mathf.Min(value, PlayerProfileEntry.LevelsCount); }
		}

		// The furthest level open to the player; it never goes back.
		public int MaxAvailableLevel
		{
			get { return Profile.maxAvailableLevel; }
			set { Profile.maxAvailableLevel = Mathf.Min(Mathf.Max(value, Profile.maxAvailableLevel), PlayerProfileEntry.LevelsCount); }
		}

		public int[] levelStars
		{
			get { return Profile.levelStars; }
		}

		public int[] levelUnlock
		{
			get { return Profile.levelUnlock; }
		}

		public int[] comicsShowed
		{
			get { return Profile.comicsShowed; }
		}

		// Indexed by AchievementType; 1 once earned.
		public int[] achievements
		{
			get { return Profile.achievements; }
		}

		public GameMode CurrentMode
		{
			get { return (GameMode)Profile.currentMode; }
			set { Profile.currentMode = (int)value; }
		}

		public bool TutorialEnabled
		{
			get { return Profile.tutorialEnabled; }
			set
			{
				Profile.tutorialEnabled = value;
				if (event_tutorial_enabled_changed != null)
				{
					event_tutorial_enabled_changed();
				}
			}
		}

		public bool isGameBought
		{
			get { return Data.isGameBought; }
			set { Data.isGameBought = value; }
		}

		#endregion

		#region Settings

		// The sound volume, 0 to 100; 0 while muted. Setting a volume above 0 unmutes; setting 0 while muted keeps the volume to come back to.
		public int SoundVolume
		{
			get { return Data.isMuteSound ? 0 : Data.soundVolume; }
			set
			{
				if (Data.isMuteSound && value == 0)
				{
					return;
				}
				Data.isMuteSound = false;
				Data.soundVolume = value;
				RaiseSoundVolumeChanged();
			}
		}

		// The music volume, as SoundVolume.
		public int MusicVolume
		{
			get { return Data.isMuteMusic ? 0 : Data.musicVolume; }
			set
			{
				if (Data.isMuteMusic && value == 0)
				{
					return;
				}
				Data.isMuteMusic = false;
				Data.musicVolume = value;
				RaiseMusicVolumeChanged();
			}
		}

		public bool IsMuteSound
		{
			get { return Data.isMuteSound; }
			set
			{
				Data.isMuteSound = value;
				RaiseSoundVolumeChanged();
			}
		}

		public bool IsMuteMusic
		{
			get { return Data.isMuteMusic; }
			set
			{
				Data.isMuteMusic = value;
				RaiseMusicVolumeChanged();
			}
		}

		public bool Fullscreen
		{
			get { return Data.fullscreen; }
			set { Data.fullscreen = value; }
		}

		public bool SystemCursor
		{
			get { return Data.systemCursor; }
			set { Data.systemCursor = value; }
		}

		#endregion

		#region Level resources

		public ResourcesAmount ResourcesHave
		{
			get { return resourcesHave; }
		}

		// Adds resources; with a position they fly up from there.
		public void AddResources(ResourcesAmount res, Vector3? fromPosition)
		{
			resourcesHave.AddResources(res);
			if (fromPosition.HasValue)
			{
				ShowResourcesEffect(res, fromPosition.Value, EffectType.kEffect_FlyUpResurces);
			}
			RaiseResourcesAmountChanged();
		}

		// Takes resources away; with an object they fall down on it.
		public void DecreaseResources(ResourcesAmount res, BaseObject onObject)
		{
			resourcesHave.DecreaseResources(res, true);
			if (onObject != null)
			{
				ShowResourcesEffect(res, onObject.transform.position, EffectType.kEffect_FallDownResource);
			}
			RaiseResourcesAmountChanged();
		}

		void ShowResourcesEffect(ResourcesAmount res, Vector3 position, EffectType type)
		{
			var group = (EffectResourcesGroup)EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, false);
			group.Play(new ResourcesAmount(res), position, type);
		}

		#endregion

		public void Save()
		{
			PlayerProfile.I.Save();
		}

		// Saves the results of the level just played.
		public void SaveLevelData()
		{
			PlayerProfile.I.Save();
		}

		void RaiseSelectedIdChanged()
		{
			if (event_selectedIdChanged != null)
			{
				event_selectedIdChanged(SelectedId);
			}
		}

		void RaiseSoundVolumeChanged()
		{
			if (event_sound_volume_changed != null)
			{
				event_sound_volume_changed();
			}
		}

		void RaiseMusicVolumeChanged()
		{
			if (event_music_volume_changed != null)
			{
				event_music_volume_changed();
			}
		}

		void RaiseResourcesAmountChanged()
		{
			if (event_resourcesAmountChanged != null)
			{
				event_resourcesAmountChanged(resourcesHave);
			}
		}
	}
}
