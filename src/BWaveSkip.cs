using UnityEngine;

// On the title's Skeleton.
public class BWaveSkip : MonoBehaviour
{
	// Tints the skeleton as enemies of the current difficulty are tinted.
	public void ChangeModelSkeleton()
	{
		BEnemy.ChangeColour(gameObject);
	}
}
