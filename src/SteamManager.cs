using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam API when it wakes and tells the pickups whether it is up.
/// </summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager instance;
    private bool initialized;

    public static bool Initialized
    {
        get { return instance != null && instance.initialized; }
    }

    private void Awake()
    {
        instance = this;
        initialized = SteamAPI.Init();
    }
}
