// Plain stand-in for the Steam client (the Facepunch-style Steamworks API). No Steam is contacted:
// Init makes the client valid, and achievements triggered through it are kept in memory for the process.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        /// <summary>HOST-SIDE: how many times RunCallbacks ran.</summary>
        public static int CallbacksRun { get; private set; }
        internal static readonly HashSet<string> Unlocked = new HashSet<string>();

        public static void Init(uint appid, bool asyncCallbacks = true) { IsValid = true; }
        public static void RunCallbacks() { CallbacksRun++; }
        /// <summary>HOST-SIDE: forgets the achievements unlocked so far.</summary>
        public static void ResetAchievements() { Unlocked.Clear(); }
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        public string Identifier { get; }
        public Achievement(string identifier) { Identifier = identifier; }
        public bool State { get { return SteamClient.Unlocked.Contains(Identifier); } }
        public bool Trigger(bool apply = true)
        {
            if (!SteamClient.IsValid || string.IsNullOrEmpty(Identifier)) return false;
            SteamClient.Unlocked.Add(Identifier);
            return true;
        }
    }
}
