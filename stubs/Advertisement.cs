// Stand-in for the Unity Ads service, which is not rebuilt: there is no ad network here, so no ad is
// ever ready, and asking for one is only written out.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static string gameId;

		public static void Initialize(string gameId) => Advertisement.gameId = gameId;

		public static bool IsReady() => false;

		public static void Show() => Console.WriteLine("Advertisement: an ad was asked for");
	}
}
