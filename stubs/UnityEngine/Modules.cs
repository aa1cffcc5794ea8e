// Stand-in for the Unity engine's UI and scenes and its ad service, not the real ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What builds each scene, by build index: set by the host.
        public static Dictionary<int, Action> scenes = new ();
        internal static int queued = -1;

        public static void LoadScene (int sceneBuildIndex) => queued = sceneBuildIndex;
    }
}

namespace UnityEngine.Advertisements
{
    // No real ad: "ad" is written to the console, and it shows for 5 seconds of game time.
    public static class Advertisement
    {
        internal static float until;

        public static bool isShowing => Time.time < until;

        public static void Initialize (string gameId, bool testMode)
        {
        }

        public static bool IsReady () => !isShowing;

        public static void Show ()
        {
            Console.WriteLine ("ad");
            until = Time.time + 5;
        }
    }
}
