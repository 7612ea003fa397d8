/*
 * A trigger that, on each Player entry, raises the shared achievement count, sets GotHead and
 * unlocks the Steam head achievement.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class HeadAchivement : MonoBehaviour
{
    private EnemiesAchivement achievements;
    private void Update()
    {
        if (SteamManager.Initialized) { }
    }
        private void OnTriggerEnter2D(Collider2D other)
    {
        
        // The lookup runs for any collider that enters, before the Player tag test.
        achievements = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        if (other.gameObject.CompareTag("Player"))
        {
            achievements.achievements++;
            achievements.GotHead = true;
            SteamUserStats.SetAchievement("GOT_HEAD");
            SteamUserStats.StoreStats();
        }
    }
}
