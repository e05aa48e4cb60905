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

		// Mends what an older or edited save may lack.
		public void Normalize()
		{
			levelStars = Fit(levelStars, LevelsCount);
			levelUnlock = Fit(levelUnlock, LevelsCount);
			comicsShowed = Fit(comicsShowed, ComicsCount);
			achievements = Fit(achievements, AchievementsCount);
			maxAvailableLevel = System.Math.Max(1, System.Math.Min(maxAvailableLevel, LevelsCount));
			currentLevel = System.Math.Max(1, System.Math.Min(currentLevel, LevelsCount));
		}

		static int[] Fit(int[] values, int length)
		{
			var result = new int[length];
			if (values != null)
			{
				System.Array.Copy(values, result, System.Math.Min(values.Length, length));
			}
			return result;
		}
	}
}
