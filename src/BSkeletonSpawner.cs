/*
 * During the first minute of a level, spawns enemies at random points in a 16 by 16 area around
 * the origin. Two self-restarting coroutines run side by side. Each places a particle effect,
 * waits, then creates the enemy at the same spot and points its BEnemy LookAt at the player.
 * Escape loads the previous scene by build index. OnGUI shows elapsed whole seconds and the score.
 */
using UnityEngine;
using System.Collections;

public class BSkeletonSpawner : MonoBehaviour 
{

    public GameObject Skeleton;
    public GameObject Archer;
    public GameObject Player;
    public GameObject SpawnParticles;
    float m_sngSpawnTime = 5f;
    // Use this for initialization
	void Start () 
    {
        // The first skeleton wave comes 2 s after the level starts, the first archer check 20 s after.
        StartCoroutine(SpawnSkeleton(2f));
        StartCoroutine(SpawnArcher(m_sngSpawnTime * 4));
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
	}

    public IEnumerator SpawnSkeleton(float sngSpawnTime)
    {
        yield return new WaitForSeconds(sngSpawnTime);
        // Once a wake-up falls after 60 s, the coroutine is not restarted, so skeleton spawning
        // ends.
        if (Time.timeSinceLevelLoad <= 60)
        {
            // Elapsed time sets the wave size. At 2 s it spawns 1 skeleton, at 20 s it spawns 2,
            // and from 40 to 60 s it spawns 3.
            int intSpawnTotal = (int)(Time.timeSinceLevelLoad / 20) + 1;

            for (int intIndex = 0; intIndex < intSpawnTotal; intIndex++)
            {
                float sngSpawnX = Random.Range(-8f, 8f);
                float sngSpawnZ = Random.Range(-8f, 8f);

                Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);

                // Each skeleton waits 1 s after its particles. A wave of three therefore delays
                // the next 5 s wait by 3 s.
                yield return new WaitForSeconds(1f);

                GameObject objSkeleton = (GameObject)Instantiate(Skeleton, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
                objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
            }

            StartCoroutine(SpawnSkeleton(m_sngSpawnTime));
        }
    }      

    public IEnumerator SpawnArcher(float sngSpawnTime)
    {
        yield return new WaitForSeconds(sngSpawnTime);

        if (Time.timeSinceLevelLoad <= 60)
        {
            // Example: the first wake at 20 s spawns 0 archers. The next wake at about 40 s spawns
            // 1, which appears around 42 s. The following wake at about 62 s is past 60, so it
            // stops.
            int intSpawnTotal = (int)(Time.timeSinceLevelLoad / 30);

            for (int intIndex = 0; intIndex < intSpawnTotal; intIndex++)
            {
                float sngSpawnX = Random.Range(-8f, 8f);
                float sngSpawnZ = Random.Range(-8f, 8f);

                Instantiate(SpawnParticles, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
            
                yield return new WaitForSeconds(2f);

                GameObject objSkeleton = (GameObject)Instantiate(Archer, new Vector3(sngSpawnX, 0, sngSpawnZ), Quaternion.identity);
                objSkeleton.GetComponent<BEnemy>().LookAt = Player.transform;
            }

            StartCoroutine(SpawnArcher(m_sngSpawnTime*4));
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10f, 10f, Screen.width, Screen.height), ((int)Time.timeSinceLevelLoad).ToString());
        GUI.Label(new Rect(10f, 40f, Screen.width, Screen.height), CGameManager.Instance.Variables.Score.ToString());
    }
}
