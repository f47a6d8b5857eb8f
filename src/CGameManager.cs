using UnityEngine;

// The game's state that lasts across scenes, made on first use.
public class CGameManager
{
	private static CGameManager m_objInstance;

	public CVariables Variables = new CVariables();

	// Set to null to drop it, and a later start makes a fresh one.
	public static CGameManager Instance
	{
		get
		{
			if (m_objInstance == null)
				m_objInstance = new CGameManager();

			return m_objInstance;
		}
		set
		{
			m_objInstance = value;
		}
	}

	// Saved options and the highest wave come from PlayerPrefs, under BOptions' keys.
	public CGameManager()
	{
		if (PlayerPrefs.HasKey("ShowTutorial"))
			Variables.ShowTutorial = PlayerPrefs.GetInt("ShowTutorial") == 1;

		if (PlayerPrefs.HasKey("ShowPlayerLight"))
			Variables.ShowPlayerLight = PlayerPrefs.GetInt("ShowPlayerLight") == 1;

		if (PlayerPrefs.HasKey("MusicVolume"))
			Variables.MusicVolume = PlayerPrefs.GetInt("MusicVolume");

		if (PlayerPrefs.HasKey("SoundVolume"))
			Variables.SoundVolume = PlayerPrefs.GetInt("SoundVolume");

		if (PlayerPrefs.HasKey("QualityLevel"))
		{
			Variables.QualityLevel = PlayerPrefs.GetInt("QualityLevel");
			QualitySettings.SetQualityLevel(Variables.QualityLevel, true);
		}
		else
			Variables.QualityLevel = QualitySettings.GetQualityLevel();

		if (PlayerPrefs.HasKey("HighestWaveCompleted"))
			Variables.HighestWaveCompleted = PlayerPrefs.GetInt("HighestWaveCompleted");
	}
}

// The variables the scripts share; the defaults are those of a first start.
public class CVariables
{
	// Run
	public int Difficulty = 1;
	public int Wave = 1;
	public int Score;
	public bool EndGame;
	public int WavesCompletedWithoutDying;
	public int ContinuesUsed;
	public int Moonbeams;
	public int HighestWaveCompleted;

	// Player stats
	public int StrengthPoints;
	public int DefensePoints;
	public int AgilityPoints;

	// Options
	public int MusicVolume = 100;
	public int SoundVolume = 100;
	public int QualityLevel;
	public bool ShowTutorial = true;
	public bool ShowPlayerLight = true;

	// Ads and recording
	public int WatchAdCooldown;
	public bool HaltAdCooldown;
	public bool EveryPlayRecordingReady;
}
