using UnityEngine;

// On the level's Main: the tutorial canvas shows while the option is on.
public class BTutorial : MonoBehaviour
{
	public GameObject TutorialCanvas;

	void Update()
	{
		TutorialCanvas.SetActive(CGameManager.Instance.Variables.ShowTutorial);
	}

	// The canvas may be gone first when the scene unloads.
	void OnDisable()
	{
		if (TutorialCanvas)
			TutorialCanvas.SetActive(false);
	}
}
