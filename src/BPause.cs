/*
 * Handles the pause menu. TogglePause plays a menu sound and switches between showing the pause
 * canvas with time frozen and hiding it with time running. ReturnToTitleScreen restores time,
 * records a score as Everyplay metadata, resets wave and continues, then loads the Title scene.
 */
using UnityEngine;

public class BPause : MonoBehaviour 
{
    public GameObject PauseCanvas;


    public void TogglePause()
    {
        GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().MenuNavigation);
        // Any timeScale other than exactly 1 counts as paused, so the else branch resumes.
        if(Time.timeScale == 1)
        {
            PauseCanvas.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            PauseCanvas.SetActive(false);
        }
    }

    public void ReturnToTitleScreen()
    {
        GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().MenuNavigation);
        // Time.timeScale is global and persists across scene loads, so it must be restored before
        // the Title scene loads.
        Time.timeScale = 1;
        // Example: Difficulty 2 and Wave 7 give 40 + 7 = 47.
        int score = (CGameManager.Instance.Variables.Difficulty-1)*40 + CGameManager.Instance.Variables.Wave;
        Everyplay.SetMetadata("highest_wave", score);
        CGameManager.Instance.Variables.Wave = 1;
        CGameManager.Instance.Variables.ContinuesUsed = 0;
        Application.LoadLevel("Title");
    }
}
