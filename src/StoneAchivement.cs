/*
 * A trigger that, on each Player entry, finds the shared achievement object, adds to its counter,
 * sets Stone and unlocks the Steam stone achievement.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class StoneAchivement : MonoBehaviour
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
            // Once this is set, EnemiesAchivement.Update sends GOT_STONE again every frame.
            achievements.Stone = true;
            SteamUserStats.SetAchievement("GOT_STONE");
            SteamUserStats.StoreStats();
        }
    }
}
