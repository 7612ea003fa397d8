using System;
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets the tests' scenes up as the start example does, each from a clean scene, tracker and Steam
/// state.
/// </summary>
public static class Scene
{
    public static void Clean()
    {
        SceneManager.LoadScene("Test");
        foreach (GameObject kept in GameObject.FindGameObjectsWithTag("PathTrigger"))
        {
            UnityEngine.Object.Destroy(kept);
        }
        SteamAPI.Shutdown();
    }

    /// <summary>
    /// The persistent tracker, with a SteamManager that starts Steam.
    /// </summary>
    public static EnemiesAchivement Tracker()
    {
        Make("Untagged").AddComponent<SteamManager>();
        return Make("PathTrigger").AddComponent<EnemiesAchivement>();
    }

    public static GameObject Make(string tag, float x = 0, bool active = true)
    {
        GameObject gameObject = new GameObject(tag);
        gameObject.tag = tag;
        gameObject.transform.position = new Vector3(x, 0, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    public static Collider2D Player(float x = 0)
    {
        return Make("Player", x).AddComponent<Collider2D>();
    }

    public static void Enter(GameObject trigger, Collider2D other)
    {
        trigger.SendMessage("OnTriggerEnter2D", other);
    }

    public static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(seconds);
        }
    }

    public static bool Steam(string achievement)
    {
        SteamUserStats.GetAchievement(achievement, out bool achieved);
        return achieved;
    }

    /// <summary>
    /// What the stand-ins print while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
        }
        return log.ToString();
    }
}
