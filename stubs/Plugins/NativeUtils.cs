// Stand-in for the Java side of the game's Android plug-in class com.gardetro.water.drop.NativeUtils
// (not the real plug-in): a plain sign-in, game-services and banner stand-in that keeps what it was told.
// Sign-in always succeeds; a screen asked for before sign-in ("settowho") opens once signed in.
using System.Collections.Generic;
using UnityEngine;

namespace com.gardetro.water.drop
{
    public static class NativeUtils
    {
        public static bool SignedIn { get; private set; }
        public static bool BannerShown { get; private set; }
        public static string ShownScreen { get; private set; }
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly List<string> UnlockedAchievements = new List<string>();
        public static readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
        private static int s_nToWho;

        internal static void Reset()
        {
            SignedIn = BannerShown = false;
            ShownScreen = null;
            Scores.Clear();
            UnlockedAchievements.Clear();
            AchievementSteps.Clear();
            s_nToWho = 0;
        }

        public static void gameServicesSignIn()
        {
            SignedIn = true;
            Debug.Log("NativeUtils: signed in");
            if (s_nToWho == 1) showAchievements();
            else if (s_nToWho == 2) showLeaderboards();
            s_nToWho = 0;
        }

        public static void gameServicesSignOut() { SignedIn = false; }
        public static bool isSignedIn() { return SignedIn; }
        public static void settowho(int nWho) { s_nToWho = nWho; }

        public static void showAchievements() { Show("achievements"); }
        public static void showLeaderboards() { Show("leaderboards"); }

        private static void Show(string strScreen)
        {
            ShownScreen = strScreen;
            Debug.Log("NativeUtils: shows the " + strScreen);
        }

        public static void submitScore(string leaderboardID, long score)
        {
            Scores[leaderboardID] = score;
            Debug.Log("NativeUtils: score " + score + " to " + leaderboardID);
        }

        public static void unlockAchievement(string achievementID)
        {
            if (!UnlockedAchievements.Contains(achievementID)) UnlockedAchievements.Add(achievementID);
            Debug.Log("NativeUtils: achievement " + achievementID + " unlocked");
        }

        public static void incrementAchievement(string achievementID, int numSteps)
        {
            int n;
            AchievementSteps.TryGetValue(achievementID, out n);
            AchievementSteps[achievementID] = n + numSteps;
        }

        public static void showAd() { BannerShown = true; Debug.Log("NativeUtils: banner shown"); }
        public static void hideAd() { BannerShown = false; Debug.Log("NativeUtils: banner hidden"); }
    }
}
