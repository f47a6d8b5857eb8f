using UnityEngine;
using System;
using UnityEngine.UI;

public class BOptions : MonoBehaviour {
	//UI Options Window
	public Canvas OptionsCanvas;
	
	//Sound and Music Options
	public Slider MusicSlider;
	public Slider SoundSlider;
	
	//Quality Slider
	public Slider QualitySlider;
	
	//Misc Options
	public Toggle TutorialToggle;
	public Toggle PlayerLightToggle;
	
	void Start() {
		//Set Music Slider
		MusicSlider.value = CGameManager.Instance.Variables.MusicVolume / 10;
		
		//Set Sound Slider
		SoundSlider.value = CGameManager.Instance.Variables.SoundVolume / 10;
		
		//Set Quality Slider
		QualitySlider.value = CGameManager.Instance.Variables.QualityLevel;
		
		//Set Tutorial Toggle
		TutorialToggle.isOn = CGameManager.Instance.Variables.ShowTutorial;

		//Set Player Light Toggle
		PlayerLightToggle.isOn = CGameManager.Instance.Variables.ShowPlayerLight;
	}
	
	void Update() {
		//Set Music Slider Variable
		CGameManager.Instance.Variables.MusicVolume = (int)MusicSlider.value * 10;
		
		//Set Sound Slider Variable
		CGameManager.Instance.Variables.SoundVolume = (int)SoundSlider.value * 10;
		
		//Set Quality Slider Variable
		CGameManager.Instance.Variables.QualityLevel = (int)QualitySlider.value;
		if(CGameManager.Instance.Variables.QualityLevel != QualitySettings.GetQualityLevel ()) {
			if(CGameManager.Instance.Variables.QualityLevel < 3) {
				PlayerLightToggle.isOn = false;
				PlayerLightToggle.interactable = false;
			}
			else {
				//Turn the light back on only as the toggle unlocks
				if(!PlayerLightToggle.interactable)
					PlayerLightToggle.isOn = true;
				PlayerLightToggle.interactable = true;
			}
		}
		
		//Set Misc Option Variables
		CGameManager.Instance.Variables.ShowTutorial = TutorialToggle.isOn;
		CGameManager.Instance.Variables.ShowPlayerLight = PlayerLightToggle.isOn;
		
		//Set Current Volumes
		Camera.main.GetComponent<AudioSource> ().volume = CGameManager.Instance.Variables.MusicVolume * 0.01f;
		Camera.main.GetComponents<AudioSource> () [1].volume = CGameManager.Instance.Variables.SoundVolume * 0.01f;
	}
	
	public void OpenOptions() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);
		
		OptionsCanvas.gameObject.SetActive (true);
	}
	
	public void CloseOptions() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);

		//Save Options in PlayerPrefs
		PlayerPrefs.SetInt ("ShowTutorial", Convert.ToInt32 (CGameManager.Instance.Variables.ShowTutorial));
		PlayerPrefs.SetInt ("ShowPlayerLight", Convert.ToInt32 (CGameManager.Instance.Variables.ShowPlayerLight));
		PlayerPrefs.SetInt ("MusicVolume", Convert.ToInt32 (CGameManager.Instance.Variables.MusicVolume));
		PlayerPrefs.SetInt ("SoundVolume", Convert.ToInt32 (CGameManager.Instance.Variables.SoundVolume));
		PlayerPrefs.SetInt ("QualityLevel", Convert.ToInt32 (CGameManager.Instance.Variables.QualityLevel));

		//Apply Quality Level
		if (CGameManager.Instance.Variables.QualityLevel != QualitySettings.GetQualityLevel ()) {
			QualitySettings.SetQualityLevel (CGameManager.Instance.Variables.QualityLevel, true);
		}
		
		OptionsCanvas.gameObject.SetActive (false);
	}
	
	public void PlayNavigationSound() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);
	}
}
