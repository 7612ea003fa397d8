/*
 * A one-time trigger. The first Player entry adds to the shared achievement count, sets the Coward
 * flag and the Steam achievement, then removes this component.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;
using UnityEngine.UI;

public class CowardAchievement : MonoBehaviour
{
    public bool passed;
    private EnemiesAchivement achievements;

    void Start()
    {
        passed = false;
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        achievements = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        if (other.gameObject.CompareTag("Player") && !passed)
        {
            achievements.achievements++;
            achievements.Coward = true;
            passed = true;
            SteamUserStats.SetAchievement("LVL3_COWARD");
            SteamUserStats.StoreStats();
            // This destroys the component, not its GameObject, so the object and its collider stay
            // in the scene.
            Destroy(this);
        }
    }
}
