/*
 * A trigger that reacts when the Player enters: it marks arms as collected on the
 * EnemiesAchivement object tagged PathTrigger, raises that object's counter and sets the Steam
 * achievement.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class ArmsAchivement : MonoBehaviour
{
    private EnemiesAchivement achievements;
    void Update()
    {
        if (SteamManager.Initialized) { }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The lookup runs for every collider that enters, before the Player tag test.
        achievements = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        if (other.gameObject.CompareTag("Player"))
        {
            achievements.GotArms = true;
            achievements.achievements++;
            SteamUserStats.SetAchievement("GOT_ARMS");
            SteamUserStats.StoreStats();
        }
    }
}
