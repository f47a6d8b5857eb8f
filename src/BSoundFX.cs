using UnityEngine;

/// <summary>
/// Holds sound effect clips set in the inspector and plays them as one-shots.
/// </summary>
public class BSoundFX : MonoBehaviour {

	//Variables
	public AudioClip MenuNavigation;

	public AudioClip PlayerDeath;

	public AudioClip EnemyHit;

	public AudioClip ArcherAttack;

	public AudioClip MageAttack;

	public AudioClip SwordAttack;

	public AudioClip Roar;

	public void PlaySoundFX(AudioClip objAudioClip) {
		// Uses the main camera's second AudioSource, so effects overlap the music on the first.
		Camera.main.GetComponents<AudioSource> () [1].PlayOneShot (objAudioClip);
	}
}
