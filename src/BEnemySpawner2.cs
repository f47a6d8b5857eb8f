/*
 * Runs a 40-wave table at five difficulty levels and then hands off to the ending. SpawnWave polls
 * every 2 seconds and starts a wave only when no Enemy-tagged object exists, no spawn is pending
 * and the game manager's EndGame flag is off. Each wave start may grant moonbeams through the shop
 * and record a high score. After the table comes one pass with no enemies. Then the difficulty
 * rises and the waves restart at 1, or at difficulty 5 EndGame is set and BEndGame on this object
 * is enabled.
 */
using UnityEngine;
using System.Collections;

public class BEnemySpawner2 : MonoBehaviour
{
	public GameObject Player;
	public GameObject SpawnParticles;
	public GameObject Grunt;
	public GameObject Archer;
	public GameObject Mage;
	public GameObject Warrior;
	public GameObject Boss;

	public int Difficulty = 1;
	public int CurrentWave = 1;
	public int TotalWaves = 40;
	/// <summary>
	/// Found in Start. SpawnWave uses it to grant moonbeams and to read the balance back.
	/// </summary>
	internal BUnibill ShopScript;

	// Enemies whose spawn particles show but who have not appeared yet
	int m_intEnemiesSpawning;

	// Use this for initialization
	void Start()
	{
		ShopScript = GameObject.Find("Unibill").GetComponent<BUnibill>();

		//Only reset difficulty if you're trying to play a higher one technically
		if (CGameManager.Instance.Variables.Difficulty < Difficulty)
			CGameManager.Instance.Variables.Difficulty = Difficulty;

		//Always go back to your highest difficulty spawner
		if (CGameManager.Instance.Variables.Difficulty > Difficulty)
			Difficulty = CGameManager.Instance.Variables.Difficulty;

		// After the two checks above, Difficulty and the saved difficulty both hold the higher of
		// the two values. Example: a saved 3 with 1 here gives 3 for both.
		StartCoroutine(SpawnWave(3));

		// Resumes at the saved wave when it is ahead. Example: a saved wave of 12 gives
		// CurrentWave 12, while a saved 1 leaves 1 and stores it.
		if (CGameManager.Instance.Variables.Wave <= CurrentWave && CGameManager.Instance.Variables.Difficulty == Difficulty)
			CGameManager.Instance.Variables.Wave = CurrentWave;
		else
			CurrentWave = CGameManager.Instance.Variables.Wave;
	}

	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so one press toggles pause once.
		if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("Main").GetComponent<BPause>().TogglePause();
		}
	}

	IEnumerator SpawnWave(float sngWaitTime)
	{
		yield return new WaitForSeconds(sngWaitTime);

		// The EndGame check keeps the loop idle after the final difficulty. The pending counter
		// covers the 2-second particle delay before a wave's first enemy exists.
		if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0 && m_intEnemiesSpawning == 0 && !CGameManager.Instance.Variables.EndGame)
		{
			CGameManager.Instance.Variables.Wave = CurrentWave;

			// CurrentWave 41 matches no case, so that pass spawns nothing but still runs the
			// reward below.
			switch (CurrentWave)
			{
				// 1 - 10
				case 1: StartCoroutine(SpawnGrunts(1)); break;
				case 2: StartCoroutine(SpawnGrunts(1)); break;
				case 3: StartCoroutine(SpawnGrunts(2)); break;
				case 4: StartCoroutine(SpawnGrunts(2)); break;
				case 5: StartCoroutine(SpawnGrunts(3)); break;
				case 6: StartCoroutine(SpawnGrunts(3)); break;
				case 7: StartCoroutine(SpawnArchers(1)); break;
				case 8: StartCoroutine(SpawnArchers(1)); break;
				case 9: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(1)); break;
				case 10: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(1)); break;

				// 11-20
				case 11: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnArchers(1)); break;
				case 12: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnArchers(1)); break;
				case 13: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(2)); break;
				case 14: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnArchers(2)); break;
				case 15: StartCoroutine(SpawnArchers(3)); break;
				case 16: StartCoroutine(SpawnArchers(3)); break;
				case 17: StartCoroutine(SpawnMages(1)); break;
				case 18: StartCoroutine(SpawnMages(1)); break;
				case 19: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(1)); break;
				case 20: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(1)); break;

				// 21-30
				case 21: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnMages(1)); break;
				case 22: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnMages(1)); break;
				case 23: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(2)); break;
				case 24: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnMages(2)); break;
				case 25: StartCoroutine(SpawnMages(3)); break;
				case 26: StartCoroutine(SpawnMages(3)); break;
				case 27: StartCoroutine(SpawnWarriors(1)); break;
				case 28: StartCoroutine(SpawnWarriors(1)); break;
				case 29: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(1)); break;
				case 30: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(1)); break;

				// 31-40
				case 31: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 32: StartCoroutine(SpawnGrunts(2)); StartCoroutine(SpawnWarriors(1)); break;
				case 33: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(2)); break;
				case 34: StartCoroutine(SpawnGrunts(1)); StartCoroutine(SpawnWarriors(2)); break;
				case 35: StartCoroutine(SpawnWarriors(3)); break;
				case 36: StartCoroutine(SpawnWarriors(3)); break;
				case 37: StartCoroutine(SpawnArchers(2)); StartCoroutine(SpawnMages(1)); break;
				case 38: StartCoroutine(SpawnMages(2)); StartCoroutine(SpawnArchers(1)); break;
				case 39: StartCoroutine(SpawnWarriors(2)); StartCoroutine(SpawnMages(1)); break;
				case 40: StartCoroutine(SpawnBoss(1)); break;
			}

			// Reward moonbeams only if wave is greater than 1
			if (CGameManager.Instance.Variables.Wave > 1 || CGameManager.Instance.Variables.Difficulty > 1)
			{
				// Reward only if there's no damage for current wave
				if (CGameManager.Instance.Variables.WavesCompletedWithoutDying > 0)
				{
					// Rewards moonbeams dependant on current wave
					int intWave = ((CGameManager.Instance.Variables.Difficulty - 1) * 40) + CGameManager.Instance.Variables.Wave;
					// Waves are counted across difficulties at 40 per level, and every 10 adds a
					// moonbeam through integer division. Example: difficulty 2 and wave 15 give 40
					// + 15 = 55, which yields 1 + 5 = 6 moonbeams. Difficulty 1 and wave 41 give 1
					// + 4 = 5.
					int intMoonbeamsEarned = 1 + (intWave / 10);
					ShopScript.RewardMoonbeams(intMoonbeamsEarned);
					// Re-reads the shop balance so the game manager's total matches it after the
					// grant.
					CGameManager.Instance.Variables.Moonbeams = ShopScript.GetMoonbeamBalance();

					//Save high curernt wave to playerprefs top save high scores in one run
					if (intWave > CGameManager.Instance.Variables.HighestWaveCompleted)
					{
						// Records one less than the wave just started, which is the last wave
						// cleared. Example: reaching 55 records 54 and saves it to PlayerPrefs.
						CGameManager.Instance.Variables.HighestWaveCompleted = intWave - 1;
						PlayerPrefs.SetInt("HighestWaveCompleted", CGameManager.Instance.Variables.HighestWaveCompleted);
					}
				}
			}

			CurrentWave++;
			// This count goes up on every wave start, and the reward check above needs it above 0.
			// This method resets it only at the end of the game.
			CGameManager.Instance.Variables.WavesCompletedWithoutDying++;

			// With TotalWaves 40, a CurrentWave up to 41 keeps the same difficulty. Reaching 42
			// after the empty wave-41 pass moves on to the next branch.
			if (CurrentWave <= TotalWaves + 1)
				StartCoroutine(SpawnWave(2));
			else if (Difficulty < 5)
			{
				// The next difficulty restarts at wave 1 both here and in the game manager, so a
				// reload resumes at the new level.
				Difficulty++;
				CGameManager.Instance.Variables.Wave = 1;
				CGameManager.Instance.Variables.Difficulty = Difficulty;
				CurrentWave = 1;
				StartCoroutine(SpawnWave(2));
			}
			else
			{
				// No further SpawnWave is scheduled here, and the EndGame flag makes any later
				// SpawnWave skip its wave logic. BEndGame must sit on this same object, because
				// GetComponent looks only here.
				CGameManager.Instance.Variables.Wave = 1;
				CGameManager.Instance.Variables.Difficulty = Difficulty;
				CGameManager.Instance.Variables.EndGame = true;
				CGameManager.Instance.Variables.WavesCompletedWithoutDying = 0;
				GetComponent<BEndGame>().enabled = true;
			}
		}
		else
			StartCoroutine(SpawnWave(2));
	}

	public IEnumerator SpawnGrunts(int intAmount)
	{
		// Enemies spawn one at a time at a random X and Z between -8 and 8. The pending counter
		// goes up with the particles and down once the enemy exists, with no wait between one
		// enemy's decrement and the next one's increment.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			float sngSpawnX = Random.Range(-8.0f, 8.0f);
			float sngSpawnZ = Random.Range(-8.0f, 8.0f);

			Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Grunt, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}

	public IEnumerator SpawnArchers(int intAmount)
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

	public IEnumerator SpawnMages(int intAmount)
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

	public IEnumerator SpawnWarriors(int intAmount)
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

	IEnumerator SpawnBoss(int intAmount)
	{
		// Same pattern as SpawnGrunts, but always at the origin instead of a random point. Wave 40
		// calls it with 1.
		int intIndex = 0;

		while (intIndex < intAmount)
		{
			Instantiate(SpawnParticles, new Vector3(0, 0, 0), Quaternion.identity);
			m_intEnemiesSpawning++;

			yield return new WaitForSeconds(2);

			GameObject objSkeleton = (GameObject)Instantiate(Boss, new Vector3(0, 0, 0), Quaternion.identity);
			objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
			m_intEnemiesSpawning--;

			intIndex++;
		}
	}
}
