// Stand-in for the ad service (UnityEngine.Advertisements). An ad is always ready; Show prints
// that it runs, the ad covers the rest of that frame (isShowing), and at the frame's end it prints
// and reports its result: Finished, unless a test has set nextResult for the next ad.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Set by a test only: what the next ad reports.</summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool isShowing { get; private set; }

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = nextResult;
            nextResult = ShowResult.Finished;
            isShowing = true;
            Console.WriteLine("Ad " + placementId + " is showing");
            Engine.endOfFrame += () =>
            {
                isShowing = false;
                Console.WriteLine("Ad " + placementId + ": " + result);
                options.resultCallback?.Invoke(result);
            };
        }
    }
}
