/*
 * Runs a fixed table of 60 enemy waves. SpawnWave re-arms itself every 2 seconds and starts a wave
 * only when no object tagged Enemy exists and no spawn is pending. It then launches the spawn
 * coroutines for CurrentWave, increments it, and stops re-arming after TotalWaves. Each spawn
 * coroutine shows particles, waits 2 seconds, then creates the enemy at the same spot facing the
 * Player, and a shared pending counter tracks that wait. The current wave is read from and written
 * to the game manager so a run can resume.
 */
using UnityEngine;
using System.Collections;

public class BEnemySpawner : MonoBehaviour
{
	public GameObject Player;
	public GameObject SpawnParticles;
	public GameObject Grunt;
	public GameObject Archer;
	public GameObject Mage;
	public GameObject Warrior;
	public GameObject Boss;

	/// <summary>
	/// This is the starting wave, and Start replaces it with the saved wave when that one is
	/// higher.
	/// </summary>
	public int CurrentWave = 1;
	/// <summary>
	/// SpawnWave stops rescheduling once CurrentWave passes this value, so table entries above it
	/// never run.
	/// </summary>
	public int TotalWaves = 60;

	// Enemies whose spawn particles show but who have not appeared yet
	int m_intEnemiesSpawning;

	// Use this for initialization
	void Start()
	{
		// Starting the loop before the wave check below still works: the coroutine runs only up to
		// its first wait, so CurrentWave is settled before it is read. Example: a saved wave of 7
		// with CurrentWave 1 resumes at wave 7, while a saved wave of 1 stores 1.
		StartCoroutine(SpawnWave(3));
		
		if (CGameManager.Instance.Variables.Wave <= CurrentWave)
			CGameManager.Instance.Variables.Wave = CurrentWave;
		else
			CurrentWave = CGameManager.Instance.Variables.Wave;
	}

	/// <summary>
	/// Every path either starts a wave or re-arms after 2 seconds, except the path after the last
	/// wave, which ends the loop.
	/// </summary>
	IEnumerator SpawnWave(float sngWaitTime)
	{
		yield return new WaitForSeconds(sngWaitTime);

		Debug.Log("Enemies Alive: " + GameObject.FindGameObjectsWithTag("Enemy").Length);

		// The pending counter covers the 2-second particle delay, when no enemy of the new wave
		// exists yet. Without it, the next poll would see an empty field and start another wave on
		// top.
		if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0 && m_intEnemiesSpawning == 0)
		{
			// The wave is saved before spawning, so a resumed run restarts at the wave in progress
			// rather than the next one.
			CGameManager.Instance.Variables.Wave = CurrentWave;

			// A CurrentWave outside 1..60 matches no case, so nothing spawns but the counter still
			// advances.
			switch (CurrentWave)
			{
				// 1 - 12
				case 1:  StartCoroutine(SpawnGrunts(1)); break;
				case 2:  StartCoroutine(SpawnGrunts(1)); break;
				case 3:  StartCoroutine(SpawnGrunts(1)); break;
				case 4:  StartCoroutine(SpawnGrunts(2)); break;
				case 5:  StartCoroutine(SpawnGrunts(2)); break;
				case 6:  StartCoroutine(SpawnGrunts(2)); break;
				case 7:  StartCoroutine(SpawnGrunts(3)); break;
				case 8:  StartCoroutine(SpawnGrunts(3)); break;
				case 9:  StartCoroutine(SpawnGrunts(3)); break;
				case 10: StartCoroutine(SpawnArchers(1)); break;
				case 11: StartCoroutine(SpawnArchers(1)); break;
				case 12: StartCoroutine(SpawnArchers(1)); break;

				// 13 - 24
				case 13: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(1)); break;
				case 14: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(1)); break;
				case 15: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(1)); break;
				case 16: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnArchers(1)); break;
				case 17: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnArchers(1)); break;
				case 18: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnArchers(1)); break;
				case 19: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(2)); break;
				case 20: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(2)); break;
				case 21: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(2)); break;
				case 22: StartCoroutine(SpawnArchers(3)); break;
				case 23: StartCoroutine(SpawnArchers(3)); break;
				case 24: StartCoroutine(SpawnArchers(3)); break;

				// 25 - 36
				case 25: StartCoroutine(SpawnMages(1)); break;
				case 26: StartCoroutine(SpawnMages(1)); break;
				case 27: StartCoroutine(SpawnMages(1)); break;
				case 28: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(1)); break;
				case 29: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(1)); break;
				case 30: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(1)); break;
				case 31: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnMages(1)); break;
				case 32: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnMages(1)); break;
				case 33: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnMages(1)); break;
				case 34: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(2)); break;
				case 35: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(2)); break;
				case 36: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(2)); break;

				// 37 - 48
				case 37: StartCoroutine(SpawnMages(3)); break;
				case 38: StartCoroutine(SpawnMages(3)); break;
				case 39: StartCoroutine(SpawnMages(3)); break;
				case 40: StartCoroutine(SpawnWarriors(1)); break;
				case 41: StartCoroutine(SpawnWarriors(1)); break;
				case 42: StartCoroutine(SpawnWarriors(1)); break;
				case 43: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(1)); break;
				case 44: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(1)); break;
				case 45: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(1)); break;
				case 46: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 47: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 48: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnWarriors(1)); break;

				// 49 - 54
				case 49: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(2)); break;
				case 50: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(2)); break;
				case 51: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(2)); break;
				case 52: StartCoroutine(SpawnWarriors(3)); break;
				case 53: StartCoroutine(SpawnWarriors(3)); break;
				case 54: StartCoroutine(SpawnWarriors(3)); break;

				// 55 - 60
				case 55: StartCoroutine(SpawnArchers(2)); StartCoroutine(SpawnMages(1)); break;
				case 56: StartCoroutine(SpawnArchers(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 57: StartCoroutine(SpawnMages(2)); StartCoroutine(SpawnArchers(1)); break;
				case 58: StartCoroutine(SpawnMages(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 59: StartCoroutine(SpawnWarriors(1)); StartCoroutine(SpawnMages(1)); StartCoroutine(SpawnArchers(1)); break;
				case 60: StartCoroutine(SpawnGrunts(3)); StartCoroutine(SpawnArchers(3)); StartCoroutine(SpawnMages(3)); StartCoroutine(SpawnWarriors(3)); break;

			}

			// Example with TotalWaves 60: after wave 60 spawns, CurrentWave becomes 61, the check
			// fails and the loop ends for good.
			CurrentWave++;

			if (CurrentWave <= TotalWaves)
				StartCoroutine(SpawnWave(2));
		}
		else
			StartCoroutine(SpawnWave(2));
	}

	IEnumerator SpawnGrunts(int intAmount)
	{
		// Enemies spawn one after another, each 2 seconds after its particles, so N enemies arrive
		// over about 2N seconds.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			float sngSpawnX = Random.Range(-8.0f, 8.0f);
			float sngSpawnZ = Random.Range(-8.0f, 8.0f);

			Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			// This increment happens in the same frame as the previous enemy's decrement with no
			// wait between them, so the counter never drops to 0 in the middle of a group.
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Grunt, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			// The prefab needs a BEnemy component, whose LookAt is pointed at the player's
			// transform.
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			// The counter is lowered only after the enemy object exists, so from here SpawnWave's
			// Enemy-tag count takes over from it.
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}

	IEnumerator SpawnArchers(int intAmount)
	{
		// Same pattern as SpawnGrunts, using the Archer prefab.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			float sngSpawnX = Random.Range(-8.0f, 8.0f);
			float sngSpawnZ = Random.Range(-8.0f, 8.0f);

			Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Archer, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}

	IEnumerator SpawnMages(int intAmount)
	{
		// Same pattern as SpawnGrunts, using the Mage prefab.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			float sngSpawnX = Random.Range(-8.0f, 8.0f);
			float sngSpawnZ = Random.Range(-8.0f, 8.0f);

			Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Mage, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}

	IEnumerator SpawnWarriors(int intAmount)
	{
		// Same pattern as SpawnGrunts, using the Warrior prefab.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			float sngSpawnX = Random.Range(-8.0f, 8.0f);
			float sngSpawnZ = Random.Range(-8.0f, 8.0f);

			Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Warrior, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}
}
