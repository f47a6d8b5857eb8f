using UnityEngine;

/// <summary>
/// Sets this light's colour every frame from the difficulty. Levels 2 to 5 map to red, green, blue
/// and black, and any other value leaves the colour unchanged.
/// </summary>
public class BPointLightColour : MonoBehaviour {

	void Update () {
		switch (CGameManager.Instance.Variables.Difficulty) {
		case 2 : 
			GetComponent<Light>().color = new Color32(255, 000, 000, 192); //RED
			break;
		case 3 : 
			GetComponent<Light>().color = new Color32(000, 255, 000, 192); //GREEN
			break;
		case 4 : 
			GetComponent<Light>().color = new Color32(000, 000, 255, 192); //BLUE
			break;
		case 5 : 
			GetComponent<Light>().color = new Color32(000, 000, 000, 192); //BLACK
			break;
		}
	}
}
