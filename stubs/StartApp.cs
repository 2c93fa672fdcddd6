// Stand-in for the StartApp SDK: a banner, and an interstitial that loads for an app that init named; the back button
// shows a loaded interstitial, and is not taken when none is loaded.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public enum BannerType { STANDARD }
        public enum BannerPosition { BOTTOM }

        private static string appId;
        private static bool loaded;

        public static void init(string applicationId, bool enableReturnAds) { appId = applicationId; }

        public static void addBanner(BannerType type, BannerPosition position) { Debug.Log("StartApp banner shown at " + position); }

        public static void removeBanner() { Debug.Log("StartApp banner hidden"); }

        public static void loadAd() { loadAd(null); }

        public static void loadAd(AdEventListener listener)
        {
            AdStandIn.Load("StartApp interstitial", appId, () =>
            {
                loaded = true;
                listener?.onReceiveAd();
            }, error => listener?.onFailedToReceiveAd());
        }

        public static bool showAd()
        {
            Debug.Log(loaded ? "StartApp interstitial shown" : "StartApp interstitial not loaded");
            bool shown = loaded;
            loaded = false;
            return shown;
        }

        public static bool onBackPressed(string gameObjectName) { return showAd(); }
    }
}
