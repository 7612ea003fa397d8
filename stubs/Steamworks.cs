// Stand-in for Steamworks.NET: only what the game's scripts call, and Shutdown for a host. There is
// no Steam client: achievements are kept in memory for the run and take only after SteamAPI.Init,
// as with the real client. It prints a line when an achievement is newly set or all are reset. It
// has no stats other than achievements, no callbacks and no user.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// Starts and stops the stand-in client.
    /// </summary>
    public static class SteamAPI
    {
        internal static bool running;

        public static bool Init()
        {
            running = true;
            return true;
        }

        /// <summary>
        /// Stops the client, which forgets the achievements it held.
        /// </summary>
        public static void Shutdown()
        {
            running = false;
            SteamUserStats.achieved.Clear();
        }
    }

    /// <summary>
    /// The user's achievements.
    /// </summary>
    public static class SteamUserStats
    {
        internal static readonly HashSet<string> achieved = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            if (SteamAPI.running && achieved.Add(name))
            {
                Console.WriteLine("Steam: achievement " + name + " set");
            }
            return SteamAPI.running;
        }

        public static bool GetAchievement(string name, out bool isAchieved)
        {
            isAchieved = SteamAPI.running && achieved.Contains(name);
            return SteamAPI.running;
        }

        public static bool StoreStats()
        {
            return SteamAPI.running;
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            if (SteamAPI.running && achievementsToo)
            {
                achieved.Clear();
                Console.WriteLine("Steam: all achievements reset");
            }
            return SteamAPI.running;
        }
    }
}
