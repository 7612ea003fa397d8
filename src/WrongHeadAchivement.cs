/*
 * A trigger that, on each Player entry, finds the shared achievement object, adds to its counter,
 * sets GotWrongHead and unlocks the matching Steam achievement.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class WrongHeadAchivement : MonoBehaviour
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
            // Unlike the other item flags, EnemiesAchivement.Update does not send this achievement
            // again each frame.
            achievements.GotWrongHead = true;
            SteamUserStats.SetAchievement("GOT_WRONG_HEAD");
            SteamUserStats.StoreStats();
        }
    }
}
