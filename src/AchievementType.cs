namespace TimeManagerEngine
{
	// The trophies; a value is the trophy's index in Player.achievements.
	public enum AchievementType
	{
		Sinker = 0,
		Gardener,
		Builder,
		NatureUnity,
		FirstSeed,
		SecondSeed,
		MusicLover,
		Pupil,
		TimeMasters,
		Architect,
		Lifeguard,
		Wizard,
		Boatman,
		FathersDaughter,
		Expert01,
		Expert02,
		Expert03,
		AllTrophies = 17,
		Hunter,
		Fearless,
	}
}
