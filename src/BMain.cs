using UnityEngine;
using System.Collections;

/// <summary>
/// Waits one second, then loads the next scene in build order.
/// </summary>
public class BMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadNextScene ());
	}

	IEnumerator LoadNextScene() {
		yield return new WaitForSeconds(1);
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
