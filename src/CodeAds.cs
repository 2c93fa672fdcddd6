/*
 * In Start, each settings line initializes the manager with that ID, and that manager's events are
 * routed to OnAdLoaded. Each load or show call goes through Request, which stores its action per
 * ad type in lastRequest and runs it on the first manager ByPriority gives. A load error makes
 * OnAdLoaded find the failing manager in that same list and replay the stored action on the next
 * one, until the list runs out. bannerManager keeps the manager of the last loaded banner for
 * HideBanner. Ad calls need Start to have filled managers first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Anuncios: inicializa los managers de este objeto con Resources/Ads/AdsSettings y pide cada anuncio al de mayor
/// prioridad en la plataforma. Si uno falla, la misma petición pasa al siguiente.
/// </summary>
public class CodeAds : MonoBehaviour
{
    public static CodeAds Instance;

    public bool initialized;

    public AdsPlataformManager.NativeCallback NativeDidLoad;

    private enum AdType { Banner, Interstitial, Native, Video }

    private AdsPlataformManager[] managers;
    private AdsPlataformManager bannerManager;
    /// <summary>
    /// One entry per ad type. A newer request replaces the one a failed load would replay, and
    /// loading and showing an interstitial share the Interstitial entry.
    /// </summary>
    private Dictionary<AdType, Action<AdsPlataformManager>> lastRequest = new Dictionary<AdType, Action<AdsPlataformManager>>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        managers = GetComponents<AdsPlataformManager>();
        TextAsset settings = Resources.Load("Ads/AdsSettings") as TextAsset;
        foreach (string line in settings.text.Split('\n'))
        {
            // Fields: [0] manager ID, [1] ad type letters, [2..7] six priorities, [8..] ad codes.
            // A line whose first field matches no ID, a blank one included, is skipped; Trim drops
            // a trailing carriage return.
            string[] values = line.Trim().Split(';');
            AdsPlataformManager manager = managers.FirstOrDefault(m => m.ID.ToString() == values[0]);
            if (manager != null)
            {
                Initialize(manager, values[1], values.Skip(2).Take(6).Select(int.Parse).ToArray(), values.Skip(8).ToArray());
            }
        }
        initialized = true;
        // Starts loading the first interstitial once the matched managers are initialized.
        LoadInterstitial();
    }

    /// <summary>
    /// Llama al Initialize que corresponde a su Type y escucha sus respuestas.
    /// </summary>
    private void Initialize(AdsPlataformManager manager, string adTypes, int[] p, string[] codes)
    {
        // The letters may come in any order: "BIV" turns on banners, interstitials and videos, but
        // not natives.
        manager.HasBanners = adTypes.Contains("B");
        manager.HasInterstitials = adTypes.Contains("I");
        manager.HasNatives = adTypes.Contains("N");
        manager.HasVideos = adTypes.Contains("V");

        // The Type fixes how many ad codes are read after the priorities: 4, 6, 2 or 8.
        switch (manager.Type)
        {
            case AdsPlataformManager.AdsPlataformsType.Banners_Interestial:
                manager.Initialize(p[0], p[1], p[2], p[3], p[4], p[5], codes[0], codes[1], codes[2], codes[3]);
                break;
            case AdsPlataformManager.AdsPlataformsType.Banners_Interestial_Native:
                manager.Initialize(p[0], p[1], p[2], p[3], p[4], p[5], codes[0], codes[1], codes[2], codes[3], codes[4], codes[5]);
                break;
            case AdsPlataformManager.AdsPlataformsType.AppCode:
                manager.Initialize(p[0], p[1], p[2], p[3], p[4], p[5], codes[0], codes[1]);
                break;
            case AdsPlataformManager.AdsPlataformsType.PriledexNative:
                manager.Initialize(p[0], p[1], p[2], p[3], p[4], p[5], codes[0], codes[1], codes[2], codes[3], codes[4], codes[5], codes[6], codes[7]);
                break;
        }

        manager.BannerDidLoaded += (hasError, msg) =>
        {
            if (!hasError)
            {
                // Only a banner that loaded is remembered for HideBanner.
                bannerManager = manager;
            }
            OnAdLoaded(AdType.Banner, manager, hasError, msg);
        };
        manager.InterstitialDidLoaded += (hasError, msg) => OnAdLoaded(AdType.Interstitial, manager, hasError, msg);
        manager.NativeDidLoaded += (hasError, msg) => OnAdLoaded(AdType.Native, manager, hasError, msg);
        manager.VideoDidLoaded += (hasError, msg) => OnAdLoaded(AdType.Video, manager, hasError, msg);
        // After each interstitial closes, the next one is loaded, unless ads were removed.
        manager.InterstitialDidClosed += LoadInterstitial;
        manager.VideoRewardedDidViewed += (visualized, msg) => Debug.Log("REWARDED VIDEO " + visualized + ": " + msg);
        manager.NativeLoaded += (tittle, socialContext, callToAction, coverImage, iconImage) =>
        {
            if (NativeDidLoad != null)
            {
                NativeDidLoad(tittle, socialContext, callToAction, coverImage, iconImage);
            }
        };
    }

    /// <summary>
    /// For example, with the banner order [Facebook, AdMob], Facebook fails at position 0, so the
    /// last banner request is replayed from 1 on AdMob. If AdMob fails too, 2 is past the list and
    /// nothing more is asked. A manager not in the list gives -1 and no retry, and a success only
    /// logs.
    /// </summary>
    private void OnAdLoaded(AdType type, AdsPlataformManager manager, bool hasError, string msg)
    {
        Debug.Log(msg);
        int position = ByPriority(type).IndexOf(manager);
        if (hasError && position >= 0 && lastRequest.ContainsKey(type))
        {
            Request(type, lastRequest[type], position + 1);
        }
    }

    private void Request(AdType type, Action<AdsPlataformManager> request, int from = 0)
    {
        lastRequest[type] = request;
        List<AdsPlataformManager> order = ByPriority(type);
        if (from < order.Count)
        {
            request(order[from]);
        }
    }

    /// <summary>
    /// Los managers que sirven ese tipo, de mayor a menor prioridad; con prioridad 0 quedan fuera. Los nativos van
    /// en el orden de los managers.
    /// </summary>
    private List<AdsPlataformManager> ByPriority(AdType type)
    {
        // Any platform but iPhone uses the Android priorities: banner priorities AdMob 2, Facebook
        // 3 and StartApp 0 give [Facebook, AdMob]. OrderByDescending keeps ties in component
        // order, which is how natives, all at 1, stay in the managers' order.
        bool ios = Application.platform == RuntimePlatform.IPhonePlayer;
        Func<AdsPlataformManager, int> priority;
        switch (type)
        {
            case AdType.Banner:
                priority = m => m.HasBanners ? (ios ? m.priorityBannerIOS : m.priorityBannerAndroid) : 0;
                break;
            case AdType.Interstitial:
                priority = m => m.HasInterstitials ? (ios ? m.priorityInterstitialIOS : m.priorityInterstitialAndroid) : 0;
                break;
            case AdType.Video:
                priority = m => m.HasVideos ? (ios ? m.priorityVideoIOS : m.priorityVideoAndroid) : 0;
                break;
            default:
                priority = m => m.HasNatives ? 1 : 0;
                break;
        }
        return managers.Where(m => priority(m) > 0).OrderByDescending(priority).ToList();
    }

    /// <summary>
    /// Comprado el producto sin anuncios, no hay más banners ni intersticiales.
    /// </summary>
    public bool NoAds
    {
        // Read from PlayerPrefs on every call, so RemoveAds takes effect at once for later
        // requests.
        get { return PlayerPrefs.GetInt("NO_ADS", 0) == 1; }
    }

    public void RemoveAds()
    {
        PlayerPrefs.SetInt("NO_ADS", 1);
        PlayerPrefs.Save();
        HideBanner();
    }

    public void ShowBanner()
    {
        if (!NoAds)
        {
            Request(AdType.Banner, m => m.ShowBanner());
        }
    }

    public void HideBanner()
    {
        if (bannerManager != null)
        {
            bannerManager.HideBanner();
            // Cleared so a second HideBanner does nothing until another banner loads.
            bannerManager = null;
        }
    }

    public void LoadInterstitial()
    {
        if (!NoAds)
        {
            Request(AdType.Interstitial, m => m.LoadInterstitial());
        }
    }

    public void ShowInterstitial()
    {
        if (!NoAds)
        {
            Request(AdType.Interstitial, m => m.ShowInterstitial());
        }
    }

    /// <summary>
    /// Natives and videos are still requested after ads were removed.
    /// </summary>
    public void ShowNative(GameObject obj)
    {
        Request(AdType.Native, m => m.ShowNative(obj));
    }

    public void ShowVideo()
    {
        Request(AdType.Video, m => m.ShowVideo());
    }

    public void ShowRewardedVideo()
    {
        Request(AdType.Video, m => m.ShowRewardedVideo());
    }

    public void GetPriledexNativeData(out Texture bannerTexture, out string bannerTargetURL, out Texture interstitialTexture, out string interstitialTargetURL)
    {
        // First throws when no manager has the PriledexNative type; the host adds one with ID 6.
        AdsPlataformManager priledex = managers.First(m => m.Type == AdsPlataformManager.AdsPlataformsType.PriledexNative);
        priledex.GetPriledexNativeData(out bannerTexture, out bannerTargetURL, out interstitialTexture, out interstitialTargetURL);
    }
}
