// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): every ad is ready and plays to the end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isShowing { get; private set; }

		public static bool isReady()
		{
			return true;
		}

		// The ad closes before its result is handed back, as it does in the SDK.
		public static void Show(string zoneId, ShowOptions options)
		{
			isShowing = true;
			Console.WriteLine("Advertisement: showing an ad (zone " + (zoneId ?? "default") + ")");
			isShowing = false;

			options?.resultCallback?.Invoke(ShowResult.Finished);
		}

		// Back to the state at process start, for the engine stand-in between tests.
		internal static void Reset()
		{
			isShowing = false;
		}
	}
}
