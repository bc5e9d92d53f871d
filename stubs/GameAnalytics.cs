// Stand-in for the GameAnalytics SDK, an analytics service: it sends nothing and prints each
// progression event.
using System;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete }

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus status, params string[] progression) =>
			Console.WriteLine("GameAnalytics: " + status + " " + string.Join("/", progression));
	}
}
