// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): every ad is ready, starts at once and plays
// to the end in 3 s of frames.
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
		const float LENGTH = 3;
		static ShowOptions m_objShowing;
		static float m_sngLeft;

		public static bool isShowing { get { return m_objShowing != null; } }

		public static bool isReady()
		{
			return true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Advertisement: showing an ad (zone " + (zoneId ?? "default") + ")");
			m_objShowing = options ?? new ShowOptions();
			m_sngLeft = LENGTH;
		}

		// Each frame, from the engine stand-in: the ad closes before its result is handed back, as it does in the SDK.
		internal static void Update(float sngDeltaTime)
		{
			if (m_objShowing != null && (m_sngLeft -= sngDeltaTime) <= 0)
			{
				ShowOptions objShown = m_objShowing;
				m_objShowing = null;
				objShown.resultCallback?.Invoke(ShowResult.Finished);
			}
		}

		// Back to the state at process start, for the engine stand-in between tests.
		internal static void Reset()
		{
			m_objShowing = null;
		}
	}
}
