using UnityEngine;

public class AdMobManager : AdsPlataformManager {

	public bool TagForChildDirectedTreatment = false;

#if GOOGLE_ADMOB
	private GoogleMobileAdBanner banner;
#endif

	protected override void Init () {	

#if GOOGLE_ADMOB
		AndroidAdMob.Client.Init (bannerCodeAndroid);
		AndroidAdMob.Client.SetInterstisialsUnitID(interstitialCodeAndroid);
		
		if(TagForChildDirectedTreatment)
		{
			AndroidAdMob.Client.TagForChildDirectedTreatment(true);
		}
		
		AndroidAdMob.Client.OnInterstitialLoaded += OnInterstitialsLoaded;
		AndroidAdMob.Client.OnInterstitialClosed += OnInterstitialClose;
		
		AndroidAdMob.Client.OnInterstitialFailedLoading += OnInterstitialFailed;
#endif

	}

	public override void ShowBanner()
	{

#if GOOGLE_ADMOB
		HideBanner();
		banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		banner.OnFailedLoadingAction += onBannerFailAdMobEvent;
		banner.OnLoadedAction += onBannerLoadedAdMobEvent;
#endif	
	}
	
	public override void HideBanner()
	{
#if GOOGLE_ADMOB
		if(banner != null)
		{
			banner.Hide();
		}
#endif
	}


	public override void LoadInterstitial()
	{
#if GOOGLE_ADMOB
		AndroidAdMob.Client.LoadInterstitialAd ();
#endif
	}



	public override void ShowInterstitial()
	{
#if GOOGLE_ADMOB
		AndroidAdMob.Client.ShowInterstitialAd ();
#endif
	}


#if GOOGLE_ADMOB
	private void onBannerFailAdMobEvent(GoogleMobileAdBanner banner)
	{
		if(BannerDidLoaded != null)
		{
			BannerDidLoaded(true, "ADMOB BANNER ERROR");
		}
	}
	
	private void onBannerLoadedAdMobEvent(GoogleMobileAdBanner banner)
	{
		if(BannerDidLoaded != null)
		{
			BannerDidLoaded(false, "ADMOB BANNER LOADED");
		}
	}
	
	private void OnInterstitialsLoaded() 
	{
		if(InterstitialDidLoaded != null)
		{
			InterstitialDidLoaded(false, "ADMOB INTERTITIAL LOADED");
		}
	}
	
	private void OnInterstitialFailed() 
	{
		if(InterstitialDidLoaded != null)
		{
			InterstitialDidLoaded(true, "ADMOB INTERSTITIAL FAILED");
		}
	}
	
	private void OnInterstitialClose()
	{
		if(InterstitialDidClosed != null)
		{
			InterstitialDidClosed();
		}
	}
#endif

}
