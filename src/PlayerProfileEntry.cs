/*
 * Holds one profile's saved name and progress. The per-level, comic and achievement arrays take
 * their lengths from the constants, and a new profile starts at level 1 with the tutorial on.
 */
namespace TimeManagerEngine
{
	// One player's profile: its name and progress.
	public class PlayerProfileEntry
	{
		public const int LevelsCount = 60;
		public const int ComicsCount = 7;
		public const int AchievementsCount = 20;

		public string name;
		public int currentLevel = 1;
		public int maxAvailableLevel = 1;
		public int[] levelStars = new int[LevelsCount];
		public int[] levelUnlock = new int[LevelsCount];
		public int[] comicsShowed = new int[ComicsCount];
		public int[] achievements = new int[AchievementsCount];
		// A GameMode value.
		public int currentMode;
		public bool tutorialEnabled = true;
	}
}
