/*
 * A trigger that, on each Player entry, finds the shared achievement object, adds to its counter,
 * sets Stick and unlocks the Steam stick achievement.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class StickAchievement : MonoBehaviour
{
    private EnemiesAchivement achievements;
    private void Update()
    {
        if (SteamManager.Initialized) { }
    }
        private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            achievements = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
            achievements.achievements++;
            // Once this is set, EnemiesAchivement.Update sends GOT_STICK again every frame.
            achievements.Stick = true;
            SteamUserStats.SetAchievement("GOT_STICK");
            SteamUserStats.StoreStats();
        }
    }
}
