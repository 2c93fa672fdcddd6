using UnityEngine;

#if UNITY_ADS
using UnityEngine.Advertisements;
#endif



#if ADCOLONY
using System;
#endif

public class AdColonyManager : AdsPlataformManager {

	private string appCode;
	private string zoneCode;

	protected override void Init () {

		#if ADCOLONY
		AdColony.OnVideoFinished += OnVideoFinished;

		if(codeAppAndroid != null)
		{
			appCode = codeAppAndroid.Split('#')[0];
			zoneCode = codeAppAndroid.Split('#')[1];
			AdColony.Configure("version:1.0,store:google", appCode, new string[] {zoneCode});
		}
		#endif
	}

	public override void ShowVideo()
	{
	#if ADCOLONY
		if(AdColony.IsVideoAvailable(zoneCode))
		{
			AdColony.ShowVideoAd(zoneCode);
		}
		else
		{
			Debug.Log("ADCOLONY Video Not Available");
			if(VideoDidLoaded != null)
			{
				VideoDidLoaded(true, "VIDEO ADCOLONY Video Not Available");
			}
		}
	#endif
	}

	public override void ShowRewardedVideo()
	{
		ShowVideo ();
	}

	private  void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished "+ad_was_shown);
		if(VideoRewardedDidViewed != null)
		{
			VideoRewardedDidViewed(ad_was_shown, "On Video Finished "+ad_was_shown);
		}
	}

}
