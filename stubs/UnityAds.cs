// Stand-in for Unity Ads (UnityEngine.Advertisements): a video is always ready; a shown video finishes on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null) { return true; }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Unity Ads video shown " + placementId);
            if (options != null && options.resultCallback != null) Engine.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
