// Stand-in for the engine's ads service (UnityEngine.Advertisements), which can't be had here: it prints
// that an ad was shown and counts the shows. It never pays or rewards.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		/// <summary>How many times Initialize was called.</summary>
		public static int initializations { get; private set; }

		/// <summary>How many ads were shown.</summary>
		public static int shows { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
			initializations++;
			Console.WriteLine("[ads] initialized for " + appId);
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			shows++;
			Console.WriteLine("[ads] ad shown");
		}

		internal static void Reset()
		{
			isInitialized = false;
			initializations = shows = 0;
		}
	}
}
