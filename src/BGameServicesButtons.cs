/*
 * Plays the menu navigation sound, then opens the Google Play Games achievements or leaderboard
 * screen.
 */
using UnityEngine;

public class BGameServicesButtons : MonoBehaviour {

	public void ShowAchievementsUserInterface() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);

		((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowAchievementsUI();
	}
	
	public void ShowLeaderboardUserInterface() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);

		((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
	}
}
