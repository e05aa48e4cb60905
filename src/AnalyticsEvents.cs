namespace TimeManagerEngine
{
	// The analytics events the game sends; a prefix is followed by the level and its data.
	public static class AnalyticsEvents
	{
		public const string m_PlayingOnLevel = "Playing on level ";
		public const string m_RestartLevel = "Restart level ";
		public const string m_LevelStars = "Stars on level ";

		public static void SendEvent(string eventName)
		{
			global::Services.AnalyticsSender.Send(eventName);
		}
	}
}
