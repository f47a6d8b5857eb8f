/*
 * Once 60 seconds of the level have passed and no Enemy-tagged object remains, reports an
 * achievement through Google Play Games and spawns the chest and its particles, only once per
 * level load.
 */
using UnityEngine;
using GooglePlayGames;

public class BChest : MonoBehaviour
{
    public GameObject Chest;
    public GameObject SpawnParticles;

    bool m_blnChestSpawned = false;

    void Update()
    {
        if (Time.timeSinceLevelLoad >= 60f && m_blnChestSpawned == false && GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            // Report that the first 60 seconds have been completed
            ((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, AchievementCallback);

            // Spawn the chest
            Instantiate(SpawnParticles);
            Instantiate(Chest);

            // This latch stops later frames from spawning a second chest.
            m_blnChestSpawned = true;
        }
    }

    void AchievementCallback(bool blnSuccess)
    {
        Debug.Log("Achievement: " + blnSuccess);
    }
}
