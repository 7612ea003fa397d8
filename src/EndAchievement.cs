/*
 * On start, finds the persistent EnemiesAchivement object by its PathTrigger tag and runs its
 * end-of-game achievement check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;
using Steamworks;

public class EndAchievement : MonoBehaviour
{
    private EnemiesAchivement achievement;

    void Start()
    {
        achievement = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        achievement.EndCheck();
    }

}
