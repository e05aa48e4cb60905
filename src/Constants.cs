namespace TimeManagerEngine
{
	public static class Constants
	{
		// Windows swapped by ChangeWndTo keep their objects for the next show.
		public const bool SCREENS_CACHING = true;
	}
}
