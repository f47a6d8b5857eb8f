using UnityEngine;

public class BLookAt : MonoBehaviour 
{

    public Transform LookAt;

	// Update is called once per frame
	void Update () 
    {
        // Re-aims every frame so the facing follows a moving target.
        transform.LookAt(LookAt);
	}
}
