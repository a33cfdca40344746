// Stand-in for the Steam client (SteamManager, Steamworks): a sign-in service that can't be had
// here. The stand-in client runs once a SteamManager wakes in a scene; achievements are
// remembered and printed.
using System;
using System.Collections.Generic;

public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized { get; private set; }

    void Awake() { Initialized = true; }
}

namespace Steamworks
{
    public static class SteamFriends
    {
        public static string GetPersonaName() { return Environment.UserName; }
    }

    public static class SteamUserStats
    {
        public static readonly HashSet<string> Unlocked = new HashSet<string>();

        public static bool SetAchievement(string id)
        {
            if (Unlocked.Add(id)) Console.WriteLine("[achievement] " + id);
            return true;
        }

        public static bool StoreStats() { return true; }
    }
}
