// The start: plays Unity's part for the game's scripts. It loads the scenes, builds each from the
// real scripts with the fields a scene would hold, runs frames of a tenth of a second and delivers
// what Unity's physics and animations and the player's weapon would, printing what happens.
using System;
using System.Linq;
using Pathfinding;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the hub, the level-3 boss and the end through the game's scripts.
/// </summary>
public static class Program
{
    /// <summary>
    /// The achievement names that Report asks Steam about; an achievement set under any other name
    /// is never printed. GetAchievement reports one as achieved only if it was set while
    /// SteamAPI.Init had run.
    /// </summary>
    private static readonly string[] steamAchievements =
    {
        "GOT_ARMS", "GOT_HEAD", "GOT_LEGS", "GOT_STICK", "GOT_STONE", "GOT_WRONG_HEAD", "LVL3_HERO",
        "LVL3_COWARD", "SECRET_PATH", "SECRET_PATHS", "AllEnemies_Hub1", "AllEnemies_Hub2",
        "AllEnemies_hub3", "AllEnemies_lvl1", "AllEnemies_lvl2", "AllEnemies_lvl3", "AllEnemies_Boss",
        "KILL_ENEMIES", "ZeroDeath", "FINISHED_GAME"
    };

    public static void Main()
    {
        // The order matters: each LoadScene destroys every object that DontDestroyOnLoad did not
        // keep. Report then needs an active object tagged PathTrigger to still exist, or
        // FindWithTag returns null.
        Hub();
        Report();
        BossLevel();
        Report();
        SceneManager.LoadScene("End");
        Console.WriteLine("== End");
        // AddComponent on an active object runs Awake and OnEnable at once; Start and Update wait
        // for the frame that follows.
        Make("End", "Untagged", 0).AddComponent<EndAchievement>();
        Frames(1);
        Report();
    }

    private static void Hub()
    {
        SceneManager.LoadScene("Lvl-hub");
        Console.WriteLine("== Lvl-hub");
        Make("Tracker", "PathTrigger", 0).AddComponent<EnemiesAchivement>();
        // Its Awake calls SteamAPI.Init; until that runs, SetAchievement records nothing and
        // returns false.
        Make("SteamManager", "Untagged", 0).AddComponent<SteamManager>();
        Make("Level", "Untagged", 0).AddComponent<LevelAchievement>();
        Collider2D player = Make("Player", "Player", 0).AddComponent<Collider2D>();
        GameObject head = Make("Head", "Untagged", 2);
        head.AddComponent<HeadAchivement>();

        // Every object lies on y = 0, so distances are differences in x: the player at 0 and the
        // cyborg at 10 stand 10 apart, outside a chaseRadius of 6.
        GameObject cyborgObject = Make("Cyborg", "Enemy", 10);
        // The cyborg stays inactive while its fields are filled, so its scripts wake only at
        // SetActive(true), with maxHealth and the radii already set.
        cyborgObject.SetActive(false);
        cyborgObject.AddComponent<Collider2D>();
        cyborgObject.AddComponent<Rigidbody2D>();
        cyborgObject.AddComponent<AILerp>();
        Animator anim = cyborgObject.AddComponent<Animator>();
        Cyborg cyborg = cyborgObject.AddComponent<Cyborg>();
        cyborg.maxHealth = Health(3);
        cyborg.triggerCollider = cyborgObject.AddComponent<Collider2D>();
        cyborg.chaseRadius = 6;
        cyborg.attackRadius = 1;
        cyborg.moveSpeed = 3;
        cyborgObject.SetActive(true);
        Frames(1);

        Console.WriteLine("The player walks onto the head.");
        player.transform.position = head.transform.position;
        // Collider2D detects no contacts, so the touch is delivered by name to each script on the
        // head.
        head.SendMessage("OnTriggerEnter2D", player);
        Frames(1);
        Console.WriteLine("Cyborg " + cyborg.currentState + ", searching: " + cyborgObject.GetComponent<AILerp>().canSearch);
        // The assignment yields the new position, printed as (5.00, 0.00, 0.00); the cyborg is now
        // 5 away, inside its chaseRadius of 6.
        Console.WriteLine("The player walks to " + (player.transform.position = new Vector3(5, 0, 0)) + ".");
        Frames(1);
        Console.WriteLine("Cyborg " + cyborg.currentState + ", searching: " + cyborgObject.GetComponent<AILerp>().canSearch + ", Walk: " + anim.GetBool("Walk"));
        // Each of the three hits of 1 against a maxHealth of 3 is followed by 5 frames, which is
        // 0.5 s of game time for waiting coroutines.
        for (int i = 0; i < 3; i++)
        {
            Hit(cyborg, 1);
            Frames(5);
        }
        Console.WriteLine("Cyborg active: " + cyborgObject.activeSelf + ", Death: " + anim.GetBool("Death"));
        Frames(8);
        // Only active objects tagged Enemy are counted, so a destroyed or switched-off cyborg
        // drops out.
        Console.WriteLine("Cyborg active: " + cyborgObject.activeSelf + ", enemies left: " + GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    private static void BossLevel()
    {
        SceneManager.LoadScene("Lvl-3-boss");
        Console.WriteLine("== Lvl-3-boss");
        EnemiesAchivement first = EnemiesAchivement.instance;
        Make("Tracker", "PathTrigger", 0).AddComponent<EnemiesAchivement>();
        Console.WriteLine("Trackers: " + GameObject.FindGameObjectsWithTag("PathTrigger").Length + ", the first carries on: " + (GameObject.FindWithTag("PathTrigger").GetComponent<EnemiesAchivement>() == first));
        Collider2D player = Make("Player", "Player", 0).AddComponent<Collider2D>();

        // Templates are kept inactive, so FindWithTag and SendMessage skip them. Instantiate
        // copies their fields and activates the copy, which then wakes as a new script.
        GameObject bullet = Make("Bullet", "Bullet", 0);
        bullet.SetActive(false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Animator>();
        bullet.AddComponent<Collider2D>();
        bullet.AddComponent<Bullet>().moveSpeed = 5;
        GameObject headPrefab = Make("BossHead", "BossHead", 0);
        GameObject bloodPrefab = Make("Blood", "Blood", 0);
        headPrefab.SetActive(false);
        bloodPrefab.SetActive(false);

        GameObject musicObject = Make("Music", "Untagged", 0);
        musicObject.SetActive(false);
        MusicBossLvl2 music = musicObject.AddComponent<MusicBossLvl2>();
        // Disabled before the object turns on, so the wake skips OnEnable and no FMOD event
        // starts. Setting enabled to true later runs OnEnable.
        music.enabled = false;
        musicObject.SetActive(true);
        GameObject wall = Make("Wall", "Untagged", 0);
        wall.SetActive(false);

        GameObject bossObject = Make("Boss", "Enemy", 8);
        bossObject.SetActive(false);
        bossObject.AddComponent<Rigidbody2D>();
        bossObject.AddComponent<BossWalk>();
        Animator anim = bossObject.AddComponent<Animator>();
        Boss boss = bossObject.AddComponent<Boss>();
        boss.maxHealth = Health(30);
        boss.triggerCollider = bossObject.AddComponent<Collider2D>();
        boss.moveSpeed = 2;
        boss.chaseRadius = 10;
        boss.attackRadius = 2;
        boss.fireRate = 1;
        boss.bullet = bullet;
        boss.head = headPrefab;
        boss.blood = bloodPrefab;
        boss.currentMusic = musicObject;

        GameObject roomObject = Make("BossRoom", "Untagged", 0);
        BossRoom room = roomObject.AddComponent<BossRoom>();
        room.Wall = wall;
        room.Boss = bossObject;
        room.music = music;

        Console.WriteLine("The player walks into the boss room.");
        roomObject.SendMessage("OnTriggerEnter2D", player);
        Console.WriteLine("Wall: " + wall.activeSelf + ", boss: " + bossObject.activeSelf + ", music: " + music.enabled);
        // 15 frames are 1.5 s of game time.
        Frames(15);
        // Delivered as an animation event would be: the first method of that name found on each
        // script runs.
        bossObject.SendMessage("Bosswalk");
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        Console.WriteLine("Boss at " + bossObject.transform.position + ", bullets fired: " + bullets.Length);
        // This needs at least one bullet to have been fired, or the index throws.
        bullets[0].SendMessage("OnTriggerEnter2D", player);
        Frames(4);
        // A destroyed object compares equal to null, so this prints True once the bullet has been
        // destroyed.
        Console.WriteLine("The first bullet hit the player and is gone: " + (bullets[0] == null));
        for (int i = 0; i < 3; i++)
        {
            // Three hits of 10 against a maxHealth of 30, each followed by the Hit event and half
            // a second of frames.
            Hit(boss, 10);
            bossObject.SendMessage("Hit");
            Frames(5);
            Console.WriteLine("Boss health " + boss.health + ", MidLife: " + anim.GetBool("MidLife") + ", QuarterLife: " + anim.GetBool("QuarterLife") + ", Death: " + anim.GetBool("Death"));
        }
        Frames(50);
        // The templates are inactive, so only active copies made by Instantiate can be found here.
        GameObject head = GameObject.FindWithTag("BossHead");
        GameObject blood = GameObject.FindWithTag("Blood");
        Console.WriteLine("Boss gone: " + (bossObject == null) + ", boss's head at " + head.transform.position + ", blood at " + blood.transform.position + ", music: " + musicObject.activeSelf);
    }

    /// <summary>
    /// What the player's weapon does to an enemy: it staggers it and knocks it back.
    /// </summary>
    private static void Hit(Enemy enemy, float damage)
    {
        Console.WriteLine("The player hits " + enemy.gameObject.name + ".");
        // The stagger state is set before Knock runs, as the weapon would set it.
        enemy.currentState = EnemyState.stagger;
        enemy.Knock(enemy.GetComponent<Rigidbody2D>(), 0.2f, damage);
    }

    private static GameObject Make(string name, string tag, float x)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        gameObject.transform.position = new Vector3(x, 0, 0);
        return gameObject;
    }

    private static FloatValue Health(float value)
    {
        // Each enemy gets its own FloatValue, so none shares a health asset with another.
        FloatValue health = ScriptableObject.CreateInstance<FloatValue>();
        health.initialValue = value;
        return health;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each frame advances Time.time by 0.1. A coroutine that yields WaitForSeconds(0.5)
            // resumes on the fifth frame, once time has reached its wake time less 0.0001.
            Engine.RunFrame(0.1f);
        }
    }

    private static void Report()
    {
        EnemiesAchivement tracker = GameObject.FindWithTag("PathTrigger").GetComponent<EnemiesAchivement>();
        // Reflection picks out the tracker's public bool fields that are true.
        var flags = typeof(EnemiesAchivement).GetFields().Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(tracker));
        Console.WriteLine("-- achievements: " + tracker.achievements + ", flags: " + string.Join(" ", flags.Select(f => f.Name)));
        // GetAchievement yields false while Steam is not running, so the list stays empty before
        // Init.
        var on = steamAchievements.Where(name => SteamUserStats.GetAchievement(name, out bool achieved) && achieved);
        Console.WriteLine("-- Steam: " + string.Join(" ", on));
    }
}
