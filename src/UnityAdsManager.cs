/*
 * Unity Ads implementation of AdsPlataformManager that shows a plain video or a rewarded video and
 * reports the rewarded result through VideoRewardedDidViewed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : AdsPlataformManager{

	protected override void Init() {
		
	}

	public override void ShowVideo() {
		

		// When no ad is ready, nothing is shown and no callback fires.
		if (Advertisement.IsReady()) {

			Advertisement.Show ();
		}
	}

	/// <summary>
	/// Uses the rewardedVideo placement; only this path gets a result callback.
	/// </summary>
	public override void ShowRewardedVideo() {
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResultUnityAds };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResultUnityAds(ShowResult result) {

		// Only Finished passes true; Skipped and Failed both pass false, each with its own
		// message.
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			if (VideoRewardedDidViewed != null) {
				VideoRewardedDidViewed (true, "The ad was successfully shown");
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			if (VideoRewardedDidViewed != null) {
				VideoRewardedDidViewed (false, "The ad was skipped before reaching the end");
			}
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			if (VideoRewardedDidViewed != null) {
				VideoRewardedDidViewed (false, "The ad failed to be shown");
			}
			break;
		}
	}



}
