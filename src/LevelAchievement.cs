using UnityEngine;
using FMODUnity;
using Steamworks;

/// <summary>
/// Counts the scene's Enemy-tagged objects each frame and calls LevelCheck once each time that
/// count drops to zero.
/// </summary>
public class LevelAchievement : MonoBehaviour
{
    public int enemies;
    public bool achieved;
    private EnemiesAchivement Achievement;

    void Start()
    {
        Achievement = GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
    }

    // Update is called once per frame
    void Update()
    {
        enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        if (enemies > 0)
        {
            // This re-arms the check whenever enemies exist, so newly appearing enemies that are
            // then cleared trigger LevelCheck again.
            achieved = false;
        }
        if (enemies <= 0 && achieved == false)
        {
            achieved = true;
            Achievement.LevelCheck();
        } 
    }
}
