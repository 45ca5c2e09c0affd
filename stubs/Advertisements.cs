// Stand-in for the Unity Ads service (UnityEngine.Advertisements), offline: ready once initialised;
// a shown placement prints one line and reports Finished unless a test's own call set another result.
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
		static bool initialized;
		public static string gameId = "";

		/// <summary>
		/// What a shown placement reports; only a test's own call sets another result.
		/// </summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize (string appId) => initialized = true;
		public static bool IsReady () => initialized;
		public static void Show (string placementId) => Show (placementId, null);

		public static void Show (string placementId, ShowOptions options)
		{
			Console.WriteLine ("[ad] video shown: " + placementId);
			options?.resultCallback?.Invoke (result);
		}
	}
}
