/*
 * On start, resets every Steam stat and, because the argument is true, every achievement for the
 * user.
 */
using UnityEngine;
using FMODUnity;
using Steamworks;

public class RESET : MonoBehaviour
{
    private void Start()
    {
        SteamUserStats.ResetAllStats(true);
    }
}
