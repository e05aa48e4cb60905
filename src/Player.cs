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
			get
			{
				var data = Data;
				if (data.selectedId >= 0 && data.selectedId < data.ids.Count)
				{
					return data.ids[data.selectedId];
				}
				return guestProfile;
			}
		}

		// The profiles' names.
		public List<string> Ids
		{
			get { return Data.ids.Select(entry => entry.name).ToList(); }
		}

		// The selected profile's name, null when there is none.
		public string SelectedId
		{
			get
			{
				var data = Data;
				return data.selectedId >= 0 && data.selectedId < data.ids.Count ? data.ids[data.selectedId].name : null;
			}
		}

		// Adds a profile and selects it.
		public void AddPlayer(string playerName)
		{
			if (!Data.ids.Exists(entry => entry.name == playerName))
			{
				Data.ids.Add(new PlayerProfileEntry { name = playerName });
			}
			SelectPlayer(playerName);
		}

		public void SelectPlayer(string playerName)
		{
			int index = Data.ids.FindIndex(entry => entry.name == playerName);
			if (index < 0)
			{
				return;
			}
			Data.selectedId = index;
			Save();
			RaiseSelectedIdChanged();
		}

		// Deletes the selected profile; the first one left is selected.
		public void DeletePlayer()
		{
			var data = Data;
			if (data.selectedId < 0 || data.selectedId >= data.ids.Count)
			{
				return;
			}
			data.ids.RemoveAt(data.selectedId);
			data.selectedId = data.ids.Count > 0 ? 0 : -1;
			Save();
			RaiseSelectedIdChanged();
		}

		#endregion

		#region Progress

		public int CurrentLevel
		{
			get { return Profile.currentLevel; }
			set { Profile.currentLevel = Mathf.Clamp(value, 1, PlayerProfileEntry.LevelsCount); }
		}

		// The furthest level open to the player; it never goes back.
		public int MaxAvailableLevel
		{
			get { return Profile.maxAvailableLevel; }
			set { Profile.maxAvailableLevel = Mathf.Clamp(Mathf.Max(value, Profile.maxAvailableLevel), 1, PlayerProfileEntry.LevelsCount); }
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
				if (Profile.tutorialEnabled == value)
				{
					return;
				}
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
				value = Mathf.Clamp(value, 0, 100);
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
				value = Mathf.Clamp(value, 0, 100);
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
			var effects = EffectManager.I;
			if (effects == null || effects.effectResourceGroup == null)
			{
				return;
			}
			var group = effects.CreateEffect(EffectType.kEffect_ResourceGroup, false) as EffectResourcesGroup;
			if (group != null)
			{
				group.Play(new ResourcesAmount(res), position, type);
			}
		}

		#endregion

		public override void DoAwake()
		{
			base.DoAwake();
			if (PlayerProfile.I == null)
			{
				gameObject.AddComponent<PlayerProfile>();
			}
		}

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
