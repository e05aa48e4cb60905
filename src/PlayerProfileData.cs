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
	}
}
