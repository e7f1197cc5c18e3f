// Stand-in for the ad service (not the real one): no ad is fetched or shown. As with the real
// service, placements are still loading right after Initialize and are ready from the first
// frame after it on, unless the host said one has not loaded. Show tells the result callback how
// the viewer ended the ad: Finished, unless the host said the viewer skips the next one (Skipped).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static int initializedFrame = -1;

        /// <summary>
        /// Set by the host: the viewer skips the next ad shown.
        /// </summary>
        public static bool viewerSkipsNext;

        /// <summary>
        /// Set by the host: placements that have not loaded.
        /// </summary>
        public static readonly HashSet<string> notLoaded = new HashSet<string>();

        /// <summary>
        /// The placements shown, with how each ended, for the host to print.
        /// </summary>
        public static readonly List<string> shown = new List<string>();

        public static void Initialize(string gameId)
        {
            initializedFrame = Time.frameCount;
        }

        public static bool IsReady(string placementId)
        {
            return initializedFrame >= 0 && Time.frameCount > initializedFrame && !notLoaded.Contains(placementId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = viewerSkipsNext ? ShowResult.Skipped : ShowResult.Finished;
            viewerSkipsNext = false;
            shown.Add(placementId + " " + result);
            showOptions.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            initializedFrame = -1;
            viewerSkipsNext = false;
            notLoaded.Clear();
            shown.Clear();
        }
    }
}
