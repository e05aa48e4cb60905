namespace TimeManagerEngine
{
	// Goals that this game has no task for; no TaskType has these values.
	public enum GameObjectTypes
	{
		ObstaclesDestroyedForResources = 1000,
		SavedWorkers,
		ObstaclesDestroyedByMagic,
	}
}
