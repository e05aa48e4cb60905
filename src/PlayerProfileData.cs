using System.Collections.Generic;

namespace TimeManagerEngine
{
	// Everything saved: the profiles, the selected one and the settings.
	public class PlayerProfileData
	{
		public List<PlayerProfileEntry> ids = new List<PlayerProfileEntry>();
		// The index of the selected profile in ids, -1 for none.
		public int selectedId = -1;

		public int soundVolume = 80;
		public int musicVolume = 80;
		public bool isMuteSound;
		public bool isMuteMusic;
		public bool fullscreen = true;
		public bool systemCursor = true;
		public bool isGameBought;

		// Mends what an older or edited save may lack.
		public void Normalize()
		{
			if (ids == null)
			{
				ids = new List<PlayerProfileEntry>();
			}
			ids.RemoveAll(entry => entry == null || string.IsNullOrEmpty(entry.name));
			ids.ForEach(entry => entry.Normalize());
			if (selectedId < 0 || selectedId >= ids.Count)
			{
				selectedId = ids.Count > 0 ? 0 : -1;
			}
			soundVolume = System.Math.Max(0, System.Math.Min(soundVolume, 100));
			musicVolume = System.Math.Max(0, System.Math.Min(musicVolume, 100));
		}
	}
}
