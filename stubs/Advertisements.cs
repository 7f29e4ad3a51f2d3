// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown.
// Every placement is ready, and Show answers at once with NextResult, which the host may set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad shown: " + placementId);
			options?.resultCallback?.Invoke(NextResult);
		}
	}
}
