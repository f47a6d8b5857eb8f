/*
 * Shows touch debug text on screen. Each frame, Update saves the first touch's screen coordinates
 * as a string. OnGUI draws that string, together with the stored swipe angle and distance fields,
 * as three stacked labels.
 */
using UnityEngine;

public class BFingerSwipe : MonoBehaviour 
{

    private string m_strTouchPosition = string.Empty;

    private Vector2 m_objStartPosition;
    private Vector2 m_objMovePosition;

    private bool m_blnCanSwipe;

    private float m_sngAngle;
    private float m_sngDistance;

    public GameObject Character;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // When no finger is down, the last saved position stays in the string, so the label keeps
        // showing the last touch.
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, and any other fingers are ignored.
            Touch touch = Input.touches[0];
            m_strTouchPosition = touch.position.x + ", " + touch.position.y;
        }
    }

    private void Update_old()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Moved:
                    m_objMovePosition = touch.position;
                    break;
                case TouchPhase.Ended:
                    m_blnCanSwipe = true;
                    break;
            }

            if (m_blnCanSwipe && m_objMovePosition != Vector2.zero)
            {
                m_sngDistance = Vector2.Distance(m_objStartPosition, m_objMovePosition);

                if (m_sngDistance > 100)
                {
                    Vector2 vecHeading = m_objStartPosition - m_objMovePosition;
                    m_sngAngle = Mathf.Atan2(vecHeading.y, vecHeading.x) * Mathf.Rad2Deg;
                    m_sngAngle = ConvertAngleToFull360(m_sngAngle);

                    //NORTH CHECK
                    if (m_sngAngle > 315 || m_sngAngle < 45)
                    {
                        m_blnCanSwipe = false;
                    }

                    //SOUTH CHECK
                    if (m_sngAngle > 135 && m_sngAngle < 225)
                    {
                        m_blnCanSwipe = false;
                    }

                    //EAST CHECK
                    if (m_sngAngle > 225 && m_sngAngle < 315)
                    {
                        m_blnCanSwipe = false;
                    }

                    //WEST CHECK
                    if (m_sngAngle > 45 && m_sngAngle < 135)
                    {
                        m_blnCanSwipe = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Atan2 returns degrees in the range -180 to 180, so negative results are wrapped into 0 to
    /// 360. For example, -90 becomes 270, while 0 and positive angles pass through unchanged.
    /// </summary>
    float ConvertAngleToFull360(float sngAngle)
    {
        float sngReturnAngle = sngAngle;
        if (sngAngle < 0)
        {
            sngReturnAngle += 360;
        }
        return sngReturnAngle;
    }

    /// <summary>
    /// The labels sit 20 pixels apart at y 70, 90 and 110, below the labels that the other scripts
    /// here draw at y 10 to 40.
    /// </summary>
    void OnGUI()
    {
        GUI.Label(new Rect(10f, 70f, Screen.width, Screen.height), "Swipe Angle: " + m_sngAngle);
        GUI.Label(new Rect(10f, 90f, Screen.width, Screen.height), "Swipe Distance: " + m_sngDistance);
        GUI.Label(new Rect(10f, 110f, Screen.width, Screen.height), "Touch Position: " + m_strTouchPosition);
    }
}
