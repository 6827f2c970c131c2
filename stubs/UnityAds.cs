// Stand-in for the Unity Ads SDK: no network; Show prints, and a rewarded Show reports the
// viewer's outcome, which is a setting of this stand-in.
using System;
using UnityEngine;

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
        public static bool isInitialized;
        /// <summary>What the viewer does at the rewarded ads that follow; set by the example and the tests.</summary>
        public static ShowResult outcome = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show()
        {
            Debug.Log("Unity ad shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = isInitialized ? outcome : ShowResult.Failed;
            Debug.Log("Unity ad " + placementId + " shown: " + result);
            options.resultCallback(result);
        }
    }
}
