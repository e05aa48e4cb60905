// Stand-in for the analytics service behind AnalyticsEvents: logs each event and sends nothing.
using UnityEngine;

namespace Services
{
	public static class AnalyticsSender
	{
		public static void Send(string eventName)
		{
			Debug.Log("Analytics event: " + eventName);
		}
	}
}
