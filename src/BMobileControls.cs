/*
 * Reads the first touch each frame. When it is on the left half of the screen, stores the angle
 * between the joystick image's position and the touch point, then shows that angle as a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BMobileControls : MonoBehaviour 
{ 

    public Image Joystick;

    float m_sngAngle;
	// Update is called once per frame
	void Update () 
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.position.x < Screen.width / 2)
            {
                m_sngAngle = Angle(Joystick.transform.position, touch.position);
            }
        }
	}

    /// <summary>
    /// Returns the angle between the two vectors from the origin, from 0 to 180 degrees. For
    /// example, (1,0,0) and (0,1,0) give 90. The clamp keeps float rounding of the dot product
    /// inside the domain of Acos.
    /// </summary>
    public static float Angle(Vector3 from, Vector3 to)
    {
        return Mathf.Acos(Mathf.Clamp(Vector3.Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10f, 30f, Screen.width, Screen.height), m_sngAngle.ToString());
    }
}
