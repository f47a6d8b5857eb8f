// Stand-in for the Google Play Games services SDK: signs the player in at once and prints the scores, achievements and screens asked for.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform m_objInstance = new PlayGamesPlatform();

		private bool m_blnAuthenticated;

		public static PlayGamesPlatform Instance
		{
			get { return m_objInstance; }
		}

		public static bool DebugLogEnabled { get; set; }

		// Makes this platform the one that Social.Active answers with.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = m_objInstance;
			return m_objInstance;
		}

		public void Authenticate(Action<bool> callback)
		{
			m_blnAuthenticated = true;
			callback?.Invoke(true);
		}

		public bool IsAuthenticated()
		{
			return m_blnAuthenticated;
		}

		// Reports succeed only for a signed-in player.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("GameServices: ReportScore " + score + " " + board);
			callback?.Invoke(m_blnAuthenticated);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			Console.WriteLine("GameServices: ReportProgress " + achievementId + " " + progress);
			callback?.Invoke(m_blnAuthenticated);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("GameServices: ShowAchievementsUI");
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("GameServices: ShowLeaderboardUI " + board);
		}

		// Back to the state at process start, for the engine stand-in between tests.
		internal static void Reset()
		{
			m_objInstance = new PlayGamesPlatform();
			DebugLogEnabled = false;
		}
	}
}
