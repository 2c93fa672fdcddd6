/*
 * StartApp implementation of AdsPlataformManager. A nested listener turns the SDK's interstitial
 * load results into InterstitialDidLoaded calls. Banners are added at the bottom, and showing an
 * interstitial immediately starts loading the next one.
 */
using UnityEngine;

public class StartAppManager : AdsPlataformManager{

	/// <summary>
	/// Forwards the SDK's listener calls to optional delegates, so the outer manager handles them
	/// with its own methods.
	/// </summary>
	public class AdEventListenerImplementationAndroid : StartApp.StartAppWrapper.AdEventListener {

		public delegate void onReceiveAdCallback();
		public delegate void onFailedToReceiveAdCallback();
		public onReceiveAdCallback onReceive;
		public onFailedToReceiveAdCallback onFailed;

		public void onReceiveAd() {
			if (onReceive != null) {
				onReceive ();
			}
		}

		public void onFailedToReceiveAd() {
			if (onFailed != null) {
				onFailed ();
			}
		}
	}

	private AdEventListenerImplementationAndroid adListener = null;
	protected override void Init() {
		// Initialized with the Android app code only.
		StartApp.StartAppWrapper.init(codeAppAndroid, false);
		adListener = new AdEventListenerImplementationAndroid();
		adListener.onReceive += onReceiveAd;
		adListener.onFailed += onFailedToReceiveAd;
	}

	//Shows Banner
	public override void ShowBanner() {
		StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.STANDARD, StartApp.StartAppWrapper.BannerPosition.BOTTOM);

		// Reported as loaded right after the add call, without waiting on the SDK.
		if (BannerDidLoaded != null) {
			BannerDidLoaded (false, "STARTAPP BANNER LOADED");
		}
	}

	public override void HideBanner() {
		StartApp.StartAppWrapper.removeBanner();
	}

	//Interstitial StartApp
	public override void LoadInterstitial() {
		StartApp.StartAppWrapper.loadAd(adListener);
	}

	public override void ShowInterstitial()  {
		StartApp.StartAppWrapper.showAd();
		// Preloads the next interstitial straight after showing one.
		LoadInterstitial ();
	}

	public void onReceiveAd() {
		if (InterstitialDidLoaded != null) {
			InterstitialDidLoaded (false, "STARTAPP INTERSTITIAL LOADED");
		}
	}

	public void onFailedToReceiveAd() {
		if (InterstitialDidLoaded != null) {
			InterstitialDidLoaded (true, "STARTAPP INTERSTITIAL ERROR");
		}
	}

	//Video Rewarded StartApp
	public void onVideoCompleted() {
		if (VideoRewardedDidViewed != null) {
			VideoRewardedDidViewed (true, "VIDEO STARTAPP COMPLETED");
		}
	}
		
}
