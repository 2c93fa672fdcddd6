/*
 * Abstract base for ad-platform adapters that stores per-platform priorities, ad unit codes, image
 * and target URLs, and callback delegates for callers to subscribe to. Every Initialize overload
 * stores its own extra settings and then chains into the six-priority overload. That overload sets
 * the priorities and calls Init last, so a subclass's Init sees all fields already filled. The
 * show and load methods are empty virtuals for each platform subclass to override.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public abstract class AdsPlataformManager : MonoBehaviour {
	public delegate void AdBasicCallback ();
	public delegate void AdCallback(bool hasError, string msg);
	public delegate void VideoRewardedCallback (bool visualized, string msg);
	public delegate void NativeCallback (string tittle, string socialContext, string callToAction, Texture coverImage, Texture iconImage);

	/// <summary>
	/// Only the Initialize overloads set these, through the private setters; nothing in this class
	/// reads them afterwards.
	/// </summary>
	public int priorityBannerAndroid {get; private set;}
	public int priorityInterstitialAndroid {get; private set;}
	public int priorityVideoAndroid {get; private set;}

	public int priorityBannerIOS {get; private set;}
	public int priorityInterstitialIOS {get; private set;}
	public int priorityVideoIOS {get; private set;}

	public enum AdsPlataformsType { Banners_Interestial, Banners_Interestial_Native, AppCode, PriledexNative }

	/// <summary>
	/// Callback fields for subclasses to invoke and callers to assign; this class never invokes
	/// them, so each stays null until something assigns it.
	/// </summary>
	public AdBasicCallback InterstitialDidClosed;

	public AdCallback BannerDidLoaded;
	public AdCallback InterstitialDidLoaded;
	public AdCallback NativeDidLoaded;
	public AdCallback VideoDidLoaded;

	public VideoRewardedCallback VideoRewardedDidViewed;

	public NativeCallback NativeLoaded;

	/// <summary>
	/// ID, Type and the Has* flags are plain public settings that this class never reads or
	/// changes.
	/// </summary>
	public int ID;
	public AdsPlataformsType Type;

	public bool HasBanners = false;
	public bool HasInterstitials = false;
	public bool HasNatives = false;
	public bool HasVideos = false;

	/// <summary>
	/// These stay null until a subclass assigns them; GetPriledexNativeData hands them out as they
	/// are.
	/// </summary>
	protected Texture bannerAltivads;
	protected Texture interstisialAltivads;

	protected string bannerCodeAndroid;
	protected string interstitialCodeAndroid;
	protected string nativeCodeAndroid;

	protected string bannerCodeIOS;
	protected string interstitialCodeIOS;
	protected string nativeCodeIOS;

	protected string codeAppAndroid;
	protected string codeAppIOS;

	protected string bannerImgAndroid;
	protected string bannerTargetAndroid;
	protected string interstitialImgAndroid;
	protected string interstitialTargetAndroid;

	protected string bannerImgIOS;
	protected string bannerTargetIOS;
	protected string interstitialImgIOS;
	protected string interstitialTargetIOS;

	/// <summary>
	/// Hook for subclasses; it runs at the end of every Initialize chain, after the settings have
	/// been stored.
	/// </summary>
	protected virtual void Init(){}

	/// <summary>
	/// Every other overload ends here, so a single external Initialize call runs Init exactly once.
	/// </summary>
	public virtual void Initialize (int priorityBannerAndroid, int priorityInterstialAndroid, int priorityVideoAndroid, int priorityBannerIOS, int priorityInterstialIOS, int priorityVideoIOS) {
		this.priorityBannerAndroid = priorityBannerAndroid;
		this.priorityInterstitialAndroid = priorityInterstialAndroid;
		this.priorityVideoAndroid = priorityVideoAndroid;
		this.priorityBannerIOS = priorityBannerIOS;
		this.priorityInterstitialIOS = priorityInterstialIOS;
		this.priorityVideoIOS = priorityVideoIOS;
		Init ();
	}
	/// <summary>
	/// The codes are stored before chaining, so they are already set when Init runs.
	/// </summary>
	public virtual void Initialize (int priorityBannerAndroid, int priorityInterstialAndroid, int priorityVideoAndroid, int priorityBannerIOS, int priorityInterstialIOS, int priorityVideoIOS, string bannerCodeAndroid, string interstitialCodeAndroid, string bannerCodeIOS, string interstitialCodeIOS) {
		this.bannerCodeAndroid = bannerCodeAndroid;
		this.interstitialCodeAndroid = interstitialCodeAndroid;
		this.bannerCodeIOS = bannerCodeIOS;
		this.interstitialCodeIOS = interstitialCodeIOS;
		Initialize(priorityBannerAndroid, priorityInterstialAndroid, priorityVideoAndroid, priorityBannerIOS, priorityInterstialIOS, priorityVideoIOS);
	}
	/// <summary>
	/// Sets the native codes, then passes through the banner/interstitial overload to the priority
	/// overload, a three-step chain ending in one Init call.
	/// </summary>
	public virtual void Initialize (int priorityBannerAndroid, int priorityInterstialAndroid, int priorityVideoAndroid, int priorityBannerIOS, int priorityInterstialIOS, int priorityVideoIOS, string bannerCodeAndroid, string interstitialCodeAndroid, string nativeCodeAndroid, string bannerCodeIOS, string interstitialCodeIOS, string nativeCodeIOS) {
		this.nativeCodeAndroid = nativeCodeAndroid;
		this.nativeCodeIOS = nativeCodeIOS;
		Initialize (priorityBannerAndroid, priorityInterstialAndroid, priorityVideoAndroid, priorityBannerIOS, priorityInterstialIOS, priorityVideoIOS, bannerCodeAndroid, interstitialCodeAndroid, bannerCodeIOS, interstitialCodeIOS);
	}
	/// <summary>
	/// Fields that this overload does not take, such as the banner codes, keep whatever values they
	/// had before, which is null if never set.
	/// </summary>
	public virtual void Initialize (int priorityBannerAndroid, int priorityInterstialAndroid, int priorityVideoAndroid, int priorityBannerIOS, int priorityInterstialIOS, int priorityVideoIOS, string codeAppAndroid, string codeAppIOS ) {
		this.codeAppAndroid = codeAppAndroid;
		this.codeAppIOS = codeAppIOS;
		Initialize (priorityBannerAndroid, priorityInterstialAndroid, priorityVideoAndroid, priorityBannerIOS, priorityInterstialIOS, priorityVideoIOS);
	}
	/// <summary>
	/// Stores image and target URLs for both platforms; CodeNativeManager reads the Android image
	/// URLs in Init to download textures.
	/// </summary>
	public virtual void Initialize (int priorityBannerAndroid, int priorityInterstialAndroid, int priorityVideoAndroid, int priorityBannerIOS, int priorityInterstialIOS, int priorityVideoIOS, string bannerImgAndroid, string bannerTargetAndroid, string interstitialImgAndroid, string interstitialTargetAndroid, string bannerImgIOS, string bannerTargetIOS, string interstitialImgIOS, string interstitialTargetIOS){
		this.bannerImgAndroid = bannerImgAndroid;
		this.bannerTargetAndroid = bannerTargetAndroid;
		this.interstitialImgAndroid = interstitialImgAndroid;
		this.interstitialTargetAndroid = interstitialTargetAndroid;
		this.bannerImgIOS = bannerImgIOS;
		this.bannerTargetIOS = bannerTargetIOS;
		this.interstitialImgIOS = interstitialImgIOS;
		this.interstitialTargetIOS = interstitialTargetIOS;
		Initialize (priorityBannerAndroid, priorityInterstialAndroid, priorityVideoAndroid, priorityBannerIOS, priorityInterstialIOS, priorityVideoIOS);
	}

	/// <summary>
	/// Default no-ops: on a subclass that does not override them, these calls do nothing and raise
	/// no callbacks.
	/// </summary>
	public virtual void ShowBanner () {}
	public virtual void HideBanner () {}

	public virtual void LoadInterstitial () {}
	public virtual void ShowInterstitial () {}

	public virtual void ShowNative (GameObject obj) {}

    public virtual void ShowVideo () {

    }

	public virtual void ShowRewardedVideo () {}

	/// <summary>
	/// Returns both cached textures and the Android target URLs; the textures are null if no
	/// download has completed yet.
	/// </summary>
	public virtual void GetPriledexNativeData (out Texture bannerTexture, out string bannerTargetURL, out Texture interstitialTexture, out string interstitialTargetURL) { 
		bannerTexture = bannerAltivads;
		interstitialTexture = interstisialAltivads;
		bannerTargetURL = bannerTargetAndroid; 
		interstitialTargetURL = interstitialTargetAndroid;
	}
}
