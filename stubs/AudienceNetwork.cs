// Stand-in for the Audience Network SDK: banner, interstitial and native ads answer through their events. The native
// ad's texts name its placement, and its images are blank.
using System;
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public class AdView : IDisposable
    {
        private readonly string placementId;
        public event Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public event Action<string> AdViewDidFailWithError;

        public AdView(string placementId, AdSize size) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            AdStandIn.Load("Audience Network banner", placementId, () => AdViewDidLoad?.Invoke(), error => AdViewDidFailWithError?.Invoke(error));
        }

        public bool Show(double y)
        {
            Debug.Log("Audience Network banner shown at y " + y);
            return true;
        }

        /// <summary>
        /// Only logs here; the SDK removes the banner and frees it.
        /// </summary>
        public void Dispose() { Debug.Log("Audience Network banner hidden"); }
    }

    public class InterstitialAd
    {
        private readonly string placementId;
        private bool loaded;
        public event Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose;
        public event Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            AdStandIn.Load("Audience Network interstitial", placementId, () =>
            {
                loaded = true;
                InterstitialAdDidLoad?.Invoke();
            }, error => InterstitialAdDidFailWithError?.Invoke(error));
        }

        public bool Show()
        {
            Debug.Log(loaded ? "Audience Network interstitial shown" : "Audience Network interstitial not loaded");
            if (loaded) Engine.Later(() => interstitialAdDidClose?.Invoke());
            bool shown = loaded;
            loaded = false;
            return shown;
        }
    }

    public class NativeAd
    {
        private readonly string placementId;
        public event Action NativeAdDidLoad, NativeAdWillLogImpression, NativeAdDidClick;
        public event Action<string> NativeAdDidFailWithError;
        public string Title, SocialContext, CallToAction, IconImageURL, CoverImageURL;
        public Sprite IconImage, CoverImage;

        public NativeAd(string placementId) { this.placementId = placementId; }

        public void RegisterGameObjectForImpression(GameObject gameObject, UnityEngine.UI.Button[] clickableButtons) { }

        public void LoadAd()
        {
            AdStandIn.Load("Audience Network native", placementId, () =>
            {
                Title = "Native ad " + placementId;
                SocialContext = "Audience Network";
                CallToAction = "Open";
                IconImageURL = "icon";
                CoverImageURL = "cover";
                NativeAdDidLoad?.Invoke();
            }, error => NativeAdDidFailWithError?.Invoke(error));
        }

        /// <summary>
        /// Ignores the url and makes a blank sprite after one frame; the SDK downloads the image
        /// from that address.
        /// </summary>
        public IEnumerator LoadIconImage(string url)
        {
            yield return null;
            IconImage = new Sprite { texture = new Texture2D(50, 50) };
        }

        public IEnumerator LoadCoverImage(string url)
        {
            yield return null;
            CoverImage = new Sprite { texture = new Texture2D(380, 150) };
        }
    }

    namespace Utility
    {
        public static class AdUtility
        {
            /// <summary>
            /// Fixed at 720 here; the SDK returns the device's screen height.
            /// </summary>
            public static double height() { return 720; }
        }
    }
}
