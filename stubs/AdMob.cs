// Stand-in for the AdMob plug-in (AndroidAdMob.Client): banners and interstitials answer through their events.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public Action<GoogleMobileAdBanner> OnLoadedAction, OnFailedLoadingAction;

    /// <summary>
    /// Only logs here; the plug-in hides the banner from the screen.
    /// </summary>
    public void Hide() { Debug.Log("AdMob banner hidden"); }
}

public class AndroidAdMob
{
    public static readonly AndroidAdMob Client = new AndroidAdMob();

    public event Action OnInterstitialLoaded, OnInterstitialClosed, OnInterstitialFailedLoading;
    private string bannerUnitId, interstitialUnitId;
    private bool interstitialLoaded;

    public void Init(string adUnitId) { bannerUnitId = adUnitId; }

    public void SetInterstisialsUnitID(string adUnitId) { interstitialUnitId = adUnitId; }

    /// <summary>
    /// Only logs here; the plug-in marks its ad requests as child-directed.
    /// </summary>
    public void TagForChildDirectedTreatment(bool tag) { Debug.Log("AdMob child-directed " + tag); }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner();
        AdStandIn.Load("AdMob banner", bannerUnitId, () =>
        {
            Debug.Log("AdMob banner shown at " + anchor);
            banner.OnLoadedAction?.Invoke(banner);
        }, error => banner.OnFailedLoadingAction?.Invoke(banner));
        return banner;
    }

    public void LoadInterstitialAd()
    {
        AdStandIn.Load("AdMob interstitial", interstitialUnitId, () =>
        {
            interstitialLoaded = true;
            OnInterstitialLoaded?.Invoke();
        }, error => OnInterstitialFailedLoading?.Invoke());
    }

    public void ShowInterstitialAd()
    {
        Debug.Log(interstitialLoaded ? "AdMob interstitial shown" : "AdMob interstitial not loaded");
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Engine.Later(() => OnInterstitialClosed?.Invoke());
    }
}
