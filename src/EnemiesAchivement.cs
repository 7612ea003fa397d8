/*
 * A single persistent store of achievement progress, kept across scene loads and found by other
 * scripts through its PathTrigger tag. Trigger scripts set its flags and raise the achievements
 * counter. LevelCheck marks a level cleared by scene name, SecretPath counts secret paths, and
 * EndCheck awards the completion achievements. Update sends the Steam achievement for each set
 * item flag again every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;
using Steamworks;

public class EnemiesAchivement : MonoBehaviour
{
    [Header("Enemies Counter")]
    public static EnemiesAchivement instance;
    public int levelfinished;
    public bool achieved;
    /// <summary>
    /// Running count raised here and by the trigger, path and game-over scripts each time they
    /// fire.
    /// </summary>
    public int achievements;
    /// <summary>
    /// GameOverAchievement sets this to true. EndCheck awards ZeroDeath only while it stays false.
    /// </summary>
    public bool death;
    [Header("SecretPaths")]
    public float SecretPathCount;
    [Header("ACHIEVEMENTS")]
    public bool GotLegs;
    public bool GotArms;
    public bool GotHead;
    public bool GotWrongHead;
    public bool FinishedGame;
    public bool AllPaths;
    public bool Path;
    public bool AllEnemies;
    public bool Stick;
    public bool Stone;
    public bool Hero;
    public bool Coward;
    public bool E1;
    public bool E2;
    public bool E3;
    public bool E4;
    public bool E5;
    public bool E6;
    public bool E7;
    public bool ZeroDeath;


    /// <summary>
    /// The first instance to wake survives scene loads, and any copy in a later scene destroys its
    /// own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // Returning skips DontDestroyOnLoad, so the duplicate is not kept.
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    private void Update()
    {
        if (GotHead)
        {
            SteamUserStats.SetAchievement("GOT_HEAD");
            SteamUserStats.StoreStats();

        }
        if (GotLegs)
        {
            SteamUserStats.SetAchievement("GOT_LEGS");
            SteamUserStats.StoreStats();

        }
        if (GotArms)
        {
            SteamUserStats.SetAchievement("GOT_ARMS");
            SteamUserStats.StoreStats();

        }
        if (Stick)
        {
            SteamUserStats.SetAchievement("GOT_STICK");
            SteamUserStats.StoreStats();

        }
        if (Stone)
        {
            SteamUserStats.SetAchievement("GOT_STONE");
            SteamUserStats.StoreStats();

        }
    }
    public void LevelCheck()
    {
        // The active scene name must match exactly. A scene not listed below leaves every field
        // unchanged.
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "Lvl-hub")
        {

            // Each listed scene adds one to both levelfinished and achievements and sets its own E
            // flag.
            levelfinished += 1;
            achievements += 1;
            E1 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_Hub1");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-hub-lvl2")
        {

            levelfinished += 1;
            achievements += 1;
            E2 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_Hub2");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-hub-lvl3")
        {

            levelfinished += 1;
            achievements += 1;
            E3 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_hub3");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-1")
        {

            levelfinished += 1;
            achievements += 1;
            E4 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_lvl1");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-2")
        {

            levelfinished += 1;
            achievements += 1;
            E5 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_lvl2");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-3")
        {

            levelfinished += 1;
            achievements += 1;
            E6 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_lvl3");
            SteamUserStats.StoreStats();
        }
        if (scene == "Lvl-3-boss")
        {

            levelfinished += 1;
            achievements += 1;
            E7 = true;
            achieved = true;
            SteamUserStats.SetAchievement("AllEnemies_Boss");
            SteamUserStats.StoreStats();
        }
    }
    /// <summary>
    /// Counts secret paths found: the first one unlocks one achievement, and the fourteenth unlocks
    /// the all-paths one.
    /// </summary>
    public void SecretPath()
    {
        SecretPathCount++;
        // Exact equality on the float counter fires each award once, as the count passes 1 and 14.
        // Counts above 14 award nothing more.
        if (SecretPathCount == 1)
        {
            
                achievements++;
                Path = true;
                SteamUserStats.SetAchievement("SECRET_PATH");
                SteamUserStats.StoreStats();
        }
        if (SecretPathCount == 14)
        {
            
                achievements++;
                AllPaths = true;
                SteamUserStats.SetAchievement("SECRET_PATHS");
                SteamUserStats.StoreStats();
        }
    }
    public void EndCheck()
    {
        // All seven E flags are needed, one from each scene that LevelCheck lists.
        if (E1 && E2 && E3 && E4 && E5 && E6 && E7)
        {
            achievements++;
            AllEnemies = true;
            SteamUserStats.SetAchievement("KILL_ENEMIES");
            SteamUserStats.StoreStats();
        }
        // death stays false unless a GameOverAchievement has started since this object was
        // created.
        if (!death)
        {
            achievements++;
            ZeroDeath = true;
            SteamUserStats.SetAchievement("ZeroDeath");
            SteamUserStats.StoreStats();
        }

        // FinishedGame and its Steam achievement are set whatever the two checks above found. This
        // award does not add to the counter.
        FinishedGame = true;
        SteamUserStats.SetAchievement("FINISHED_GAME");
        SteamUserStats.StoreStats();
    }

}
