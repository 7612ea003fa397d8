/*
 * A one-time trigger for the Player. The first entry raises the shared counter, sets Hero and the
 * Steam achievement, then removes this component so later entries do nothing.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class HeroAchievement : MonoBehaviour
{
    public bool passed;
    private EnemiesAchivement achievements;

    void Start()
    {
        passed = false;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            achievements = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
            // passed blocks a second entry in the same frame, before Destroy takes effect at the
            // end of the frame.
            if (!passed)
            {
                achievements.achievements++;
                achievements.Hero = true;
                passed = true;
                SteamUserStats.SetAchievement("LVL3_HERO");
                SteamUserStats.StoreStats();
                Destroy(this);
            }
        }
    }
}
