using UnityEngine;

/// <summary>
/// Activates Google Play Games once and signs the user in, keeping the result on an object that
/// persists across scene loads.
/// </summary>
public class BGooglePlayGameServices : MonoBehaviour {
	private bool m_blnAuthenticated;
	
	void Start() {
		DontDestroyOnLoad (gameObject);
		
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// authenticate user:
		((GooglePlayGames.PlayGamesPlatform)Social.Active).Authenticate(LogIn);
	}
	
	void LogIn(bool blnSuccess)
	{
		m_blnAuthenticated = blnSuccess;
		Debug.Log("GameCenter/GameServices LogIn: "+blnSuccess);
	}
}
