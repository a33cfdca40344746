/*
 * Reports the game's achievements to Steam. Each call unlocks one achievement whose id is built
 * from the call's name and its argument, and stores the stats, only while Steam is running.
 */
using UnityEngine;
using Steamworks;

namespace DASteamWrapper
{
    public static class SteamAchievements
    {
        public static void cloneCreated() { unlock("cloneCreated"); }
        public static void enteredAlternativeReality() { unlock("enteredAlternativeReality"); }
        public static void lightUsed() { unlock("lightUsed"); }
        public static void finishedLevelNamed(string levelName) { unlock("finishedLevelNamed_" + levelName); }
        public static void achievementForHazard(Transform hazard) { unlock("achievementForHazard_" + hazard.name); }

        static void unlock(string id)
        {
            if (!SteamManager.Initialized) return;
            SteamUserStats.SetAchievement(id);
            SteamUserStats.StoreStats();
        }
    }
}
