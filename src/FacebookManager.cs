/*
 * Audience Network implementation of AdsPlataformManager for banner, interstitial and native ads.
 * Init builds the interstitial and native ad objects only on mobile, using the Android or iOS
 * placement codes. It wires their events to private handlers that translate them into the base
 * class callbacks, whose first argument is true on error. Each ShowBanner creates a new banner. A
 * native ad completes in two stages: NativeAdDidLoad stores the texts and starts the image
 * downloads, and Update raises NativeLoaded once both the cover and icon images exist.
 */
using UnityEngine;

public class FacebookManager : AdsPlataformManager{

	private AudienceNetwork.AdView adViewFB;
	private AudienceNetwork.InterstitialAd interstitialAdFB;
	private AudienceNetwork.NativeAd nativeAdFB;

	/// <summary>
	/// Set by ShowNative and cleared once NativeLoaded fires, so Update reports each requested
	/// native ad once.
	/// </summary>
	private bool nativeImageShow = false; 
	/// <summary>
	/// Filled in by NativeAdDidLoad and passed on through NativeLoaded.
	/// </summary>
	private string tittleFB = "No loaded tittle";
	private string socialContextFB = "No loaded social";
	private string callToActionFB = "No loaded cal to action";

	void Update(){
		// Polled every frame because the images arrive through coroutines rather than through an
		// event.
		if (nativeImageShow && nativeAdFB != null) {
			if (nativeAdFB.CoverImage != null && nativeAdFB.IconImage != null) {
				nativeImageShow = false;
				if (NativeLoaded != null) {
					NativeLoaded (tittleFB, socialContextFB, callToActionFB, nativeAdFB.CoverImage.texture, nativeAdFB.IconImage.texture);
				}
			}
		}
	}
		
	protected override void Init() {
		// Nothing is created off mobile; the native ad uses the iOS code on iPhone and the Android
		// code on every other platform.
		if (Application.isMobilePlatform) {
			if (Application.platform == RuntimePlatform.Android) {
				interstitialAdFB = new AudienceNetwork.InterstitialAd (interstitialCodeAndroid);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				interstitialAdFB = new AudienceNetwork.InterstitialAd (interstitialCodeIOS);
			}
			interstitialAdFB.Register (this.gameObject);

			interstitialAdFB.InterstitialAdDidLoad += InterstitialAdDidLoad;
			interstitialAdFB.InterstitialAdDidFailWithError += InterstitialAdDidFailWithError;
			interstitialAdFB.InterstitialAdWillLogImpression += InterstitialAdWillLogImpression;
			interstitialAdFB.InterstitialAdDidClick += InterstitialAdDidClick;
			interstitialAdFB.interstitialAdDidClose += InterstitialAdDidClose;

			nativeAdFB = new AudienceNetwork.NativeAd (Application.platform == RuntimePlatform.IPhonePlayer ? nativeCodeIOS : nativeCodeAndroid);

			nativeAdFB.NativeAdDidLoad += NativeAdDidLoad;
			nativeAdFB.NativeAdDidFailWithError += NativeAdDidFailWithError;
			nativeAdFB.NativeAdWillLogImpression += NativeAdWillLogImpression;
			nativeAdFB.NativeAdDidClick += NativeAdDidClick;

			nativeImageShow = false;
		}
	}

	//Show Banner
	public override void ShowBanner() {
		// Any existing banner is unsubscribed and disposed before a new one replaces it.
		if (adViewFB != null) {
			HideBanner ();
		}
		// BANNER_HEIGHT_50 matches the 50 subtracted in AdViewDidLoad.
		adViewFB = new AudienceNetwork.AdView (Application.platform == RuntimePlatform.IPhonePlayer ? bannerCodeIOS : bannerCodeAndroid, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
		adViewFB.AdViewDidLoad += AdViewDidLoad;
		adViewFB.AdViewDidFailWithError += AdViewDidFailWithError;
		adViewFB.AdViewWillLogImpression += AdViewWillLogImpression;
		adViewFB.AdViewDidClick += AdViewDidClick;
		adViewFB.Register (this.gameObject);

		adViewFB.LoadAd ();
	}
		
	public override void HideBanner() {
		// Expects adViewFB to be set; only ShowBanner assigns it.
		adViewFB.AdViewDidLoad -= AdViewDidLoad;
		adViewFB.AdViewDidFailWithError -= AdViewDidFailWithError;
		adViewFB.AdViewWillLogImpression -= AdViewWillLogImpression;
		adViewFB.AdViewDidClick -= AdViewDidClick;
		adViewFB.Dispose ();
	}
		
	//Interstitial FB
	public override void LoadInterstitial() {
		
			interstitialAdFB.LoadAd ();
	}

	public override void ShowInterstitial() {
		
		interstitialAdFB.Show ();
	}

	//Native FB
	public override void ShowNative(GameObject obj) {
		// Registers obj for impressions with no clickable buttons; the load then ends in
		// NativeAdDidLoad or NativeAdDidFailWithError.
		nativeImageShow = true;
		nativeAdFB.RegisterGameObjectForImpression (obj, new UnityEngine.UI.Button[]{ });
		nativeAdFB.LoadAd();
	}

	private void AdViewDidLoad() {
		// Shows the banner at y equal to screen height minus 50, which is the banner's own height.
		adViewFB.Show(AudienceNetwork.Utility.AdUtility.height() - 50);
		// In every BannerDidLoaded, InterstitialDidLoaded and NativeDidLoaded call here, false
		// means no error.
		if (BannerDidLoaded != null) {
			BannerDidLoaded (false, "FACEBOOK BANNER LOADED");
		}
	}

	private void AdViewDidFailWithError(string error) {
		if (BannerDidLoaded != null) {
			BannerDidLoaded (true, "FACEBOOK BANNER " + error);
		}
	}

	private void AdViewWillLogImpression() {
		
	}

	private void AdViewDidClick() {
		
	}

	private void InterstitialAdDidLoad()  {
		if (InterstitialDidLoaded != null) {
			InterstitialDidLoaded (false, "FACEBOOK INTERSTITIAL LOADED");
		}
	}

	private void InterstitialAdDidClose() {
		if (InterstitialDidClosed != null) {
			InterstitialDidClosed ();
		}
	}

	private void InterstitialAdDidFailWithError(string error) {
		// A failure reuses the load callback with true instead of raising a separate error event.
		if (InterstitialDidLoaded != null) {
			InterstitialDidLoaded (true, "FACEBOOK INTERSTITIAL " + error);
		}
	}

	private void InterstitialAdWillLogImpression() {
		
	}

	private void InterstitialAdDidClick() {
		
	}

	void NativeAdDidLoad() {
		// Both images load in coroutines on this component, and Update watches for them.
		// NativeDidLoaded fires here before the images exist; NativeLoaded fires later.
		StartCoroutine(nativeAdFB.LoadIconImage(nativeAdFB.IconImageURL));

		StartCoroutine (nativeAdFB.LoadCoverImage (nativeAdFB.CoverImageURL));

		tittleFB = nativeAdFB.Title;
		socialContextFB = nativeAdFB.SocialContext;
		callToActionFB = nativeAdFB.CallToAction;

		if (NativeDidLoaded != null) {
			NativeDidLoaded (false, "FACEBOOK NATIVE LOADED");
		}
	}

	void NativeAdDidFailWithError(string error)
	{
		Debug.Log("Native ad failed to load with error: " + error);

		if (NativeDidLoaded != null) {
			NativeDidLoaded (true, "FACEBOOK NATIVE " + error);
		}
	}

	void NativeAdWillLogImpression()
	{
		Debug.Log("Native ad logged impression.");
	}

	void NativeAdDidClick()
	{
		Debug.Log("Native ad clicked.");
	}

}
