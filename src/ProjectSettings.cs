using UnityEngine;

namespace TimeManagerEngine
{
	// The build's settings, set on the Loader scene's object.
	public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
	{
		// The cursor shown when the system cursor is off.
		public Texture2D cursorTexture;
		// Developer builds: cheat keys on the map.
		public bool isCheatEnabled;
		public bool isTrophiesEnabled = true;
		// The main menu shows the game's localized name.
		public bool showLocalizedGameName = true;
		public string copyright;
	}
}
