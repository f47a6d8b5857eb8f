/*
 * Makes the object bob gently by moving it up or down at 0.05 units per second, switching
 * direction as its height leaves the band between -1 and -0.9.
 */
using UnityEngine;

public class BFloatInWater : MonoBehaviour {
	private bool m_blnFloatUp;

	void Start () {
		// Jumps the Die clip to its last frame.
		GetComponent<Animation>()["Die"].time = GetComponent<Animation>()["Die"].length;
	}
	
	void Update () {
		#region FLOAT BOUNCE EFFECT
		if(!m_blnFloatUp) {
			
			transform.Translate (-Vector3.up * 0.05f * Time.deltaTime);
		}
		else {
			transform.Translate (Vector3.up * 0.05f * Time.deltaTime);
		}
		
		// Above -0.9 it starts sinking, and below -1 it starts rising, so the height stays within
		// that band.
		if(transform.position.y > -0.9) {
			m_blnFloatUp = false;
		}
		
		if(transform.position.y < -1) {
			m_blnFloatUp = true;
		}
		#endregion
	}
}
