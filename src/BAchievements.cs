/*
 * Awards Google Play achievements by watching wave progress each frame. Update folds difficulty
 * and wave into one running index. When that index changes, it reports the achievement tied to
 * that index, if there is one. It also reports the continues achievement when exactly ten
 * continues have been used. Each report is sent at full progress, and AchievementCallback logs
 * whether it succeeded.
 */
using UnityEngine;
using GooglePlayGames;

public class BAchievements : MonoBehaviour 
{
	/// <summary>
	/// Holds the last combined index handled; it starts at 0, so nothing is checked until the index
	/// first differs from 0.
	/// </summary>
	private int m_intLastWaveChecked;
	
	private void Update() 
	{
		// Each difficulty level above the first adds 40 to the index, so difficulty 2, wave 1
		// gives 40 + 1 = 41.
		if((CGameManager.Instance.Variables.Difficulty - 1) * 40 + CGameManager.Instance.Variables.Wave != m_intLastWaveChecked)
		{
			m_intLastWaveChecked = (CGameManager.Instance.Variables.Difficulty - 1) * 40 + CGameManager.Instance.Variables.Wave;

			switch((CGameManager.Instance.Variables.Difficulty - 1) * 40 + CGameManager.Instance.Variables.Wave)
			{
				case 2:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_2", 100.0f, AchievementCallback);
					break;
				}
				case 8:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_8", 100.0f, AchievementCallback);
					break;
				}
				case 18:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_18", 100.0f, AchievementCallback);
					break;
				}
				case 28:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_28", 100.0f, AchievementCallback);
					break;
				}
				case 41:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_41", 100.0f, AchievementCallback);
					break;
				}
				case 81:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_81", 100.0f, AchievementCallback);
					break;
				}
				case 121:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_121", 100.0f, AchievementCallback);
					break;
				}
				case 161:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_161", 100.0f, AchievementCallback);
					break;
				}
				case 201:
				{
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_WAVE_201", 100.0f, AchievementCallback);
					break;
				}
			}
			
			// This check only runs when the index changes, so ten continues count only if
			// ContinuesUsed is still 10 at that moment.
			if(CGameManager.Instance.Variables.ContinuesUsed == 10)
			{
				((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_CONTINUES_10", 100.0f, AchievementCallback);
			}
		}
	}
	
	private void AchievementCallback(bool blnSuccess)
	{
		Debug.Log("Achievement: "+blnSuccess);
	}
}
