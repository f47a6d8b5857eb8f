using UnityEngine;
using UnityEngine.UI;

public class BExperienceProgressText : MonoBehaviour 
{
    
    public Slider ExperienceSlider;

	// Update is called once per frame
	void Update () 
    {
        // A slider value of 0.456 shows as "46%", rounded to a whole percent.
        GetComponent<Text>().text = Mathf.Round(ExperienceSlider.value * 100).ToString() + "%";
	
	}

}
