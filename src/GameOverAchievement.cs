/*
 * On start, records on the persistent achievement object that the player has died, raising its
 * counter only the first time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;
using Steamworks;

public class GameOverAchievement : MonoBehaviour
{
    EnemiesAchivement enemiesAchivement;

    private void Start()
    {
        enemiesAchivement = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        if (enemiesAchivement.death == false)
        {
            enemiesAchivement.death = true;
            enemiesAchivement.achievements += 1;
        }
    }
}
