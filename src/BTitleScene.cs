using UnityEngine;

/// <summary>
/// Handles the title screen: difficulty restored from saved progress, quitting, and starting play.
/// </summary>
public class BTitleScene : MonoBehaviour {
	
	void Start() {
		//Check Highest Level Completed and Set Difficulty.
		if(PlayerPrefs.HasKey("HighestWaveCompleted")) {
			int intHighestWaveCompleted = PlayerPrefs.GetInt("HighestWaveCompleted");
			Debug.Log ("Highest Wave Completed: "+intHighestWaveCompleted);

			// Integer division already floors the value, so 95 waves gives 1 + 2 = 3. Results
			// above 5 (200+ waves) are clamped.
			CGameManager.Instance.Variables.Difficulty = 1 + Mathf.FloorToInt(intHighestWaveCompleted / 40);
			CGameManager.Instance.Variables.Difficulty = Mathf.Clamp(CGameManager.Instance.Variables.Difficulty, 1, 5);
			// Refreshes the Skeleton model to reflect the new difficulty.
			GameObject.Find("Skeleton").GetComponent<BWaveSkip>().ChangeModelSkeleton();
		}
	}
	
	void Update() {
		// On Android the back key also reports as Escape.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	public void PlayButton() {
		// Clears end-game state and the no-death streak before the next scene loads, and shortens
		// the far clip plane to 50.
		CGameManager.Instance.Variables.EndGame = false;
		CGameManager.Instance.Variables.WavesCompletedWithoutDying = 0;
		Camera.main.farClipPlane = 50;
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void WatchReplays() {
		//Invoke Main Everyplay Menu
		Everyplay.Show();
	}
	
	public void QuitButton() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);

		Application.Quit();
	}
}
