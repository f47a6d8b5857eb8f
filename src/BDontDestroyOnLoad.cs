/*
 * Keeps this component's game object alive when later scenes load.
 */
using UnityEngine;

internal sealed class BDontDestroyOnLoad : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
