using UnityEngine;
using UnityEngine.Advertisements;

public class BEveryPlay : MonoBehaviour {
	void Awake() {
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () {
		if (!CGameManager.Instance.Variables.EveryPlayRecordingReady) {
			//Re-Enable EveryPlay
			Everyplay.ReadyForRecording += OnReadyForRecording;
		}
	}

	void Update() {
		if (CGameManager.Instance.Variables.EveryPlayRecordingReady && Everyplay.IsRecording ()) {
			if((Advertisement.isShowing)||(Time.timeScale == 0)) {
				if(!Everyplay.IsPaused()) {
					Everyplay.PauseRecording();
				}
			}
			
			if((!Advertisement.isShowing)&&(Time.timeScale == 1)&&(Everyplay.IsPaused())) {
				//Resume the Everyplay recording
				Everyplay.ResumeRecording();
			}
		}
	}

	void OnReadyForRecording(bool blnEnabled)
	{	
		Debug.Log("===EVERYPLAY OnReadyForRecording: "+blnEnabled+"===");

		CGameManager.Instance.Variables.EveryPlayRecordingReady = blnEnabled;
	}

	public void ShowEveryPlayService() {
		Debug.Log ("===EVERYPLAY.SHOW===");
		
		//Show the main Everyplay service interface with Featured screen visible
		Everyplay.Show();
	}
	
	void OnLevelWasLoaded(int intLevel) {
		if (CGameManager.Instance.Variables.EveryPlayRecordingReady) {
			switch(intLevel) {
			case 2 :
				if(Everyplay.IsRecording()) {
					Debug.Log("===EVERYPLAY STOP RECORDING= AND SHOW SHARING MODAL==");
					
					//Stop recording after the player just died!
					Everyplay.StopRecording();
					//Show the Share Video recording modal afterwards
					Everyplay.ShowSharingModal();
				}
				
				break;
			case 3 :
				//If a device does not support Everyplay recording, the value will be false.
				if (Everyplay.IsRecordingSupported()) {
					Debug.Log("===EVERYPLAY START RECORDING===");
					
					//Start recording! Yay!
					Everyplay.StartRecording();
				}
				
				break;
			}
		}
	}
}
