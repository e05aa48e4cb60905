namespace TimeManagerEngine
{
	// Normal plays against the timer; relax has no timer.
	public enum GameMode
	{
		Normal = 0,
		Relax = 1,
	}
}
