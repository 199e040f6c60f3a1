// Stand-in for the Unity Ads service and the project's UnityAdsHelper: its ad is always ready and reports Finished unless a test sets another result.
using System;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}

public class UnityAdsHelper
{
    public static UnityAdsHelper instance = new UnityAdsHelper();

    public bool IsReady()
    {
        return Advertisement.IsReady();
    }
}
