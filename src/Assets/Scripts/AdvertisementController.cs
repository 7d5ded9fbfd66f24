/*
 * Wraps the Unity Ads placements "rewardedVideo" and "video". Each show call checks readiness,
 * stores the caller's two callbacks in static fields, then shows the ad; its result handler later
 * invokes one of them. If the placement is not ready, the fail callback runs at once and the
 * stored callbacks stay unchanged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementController
{
	/// <summary>
	/// Shared by both show paths, so a later show call replaces the callbacks that a still-pending
	/// ad will report to.
	/// </summary>
	static ADSuccessDelegate successDelegate;
	static ADFailDelegate failDelegate;
	
	public static void initAdvertisement(string appleAppStoreId, string googlePlayStoreId){
		Advertisement.Initialize(googlePlayStoreId);	// Initialize the Ads 
	}
	
	public static bool isRewardVideoReady(){
		return Advertisement.IsReady("rewardedVideo");
	}
	
	public static bool isVideoReady(){
		return Advertisement.IsReady("video");
	}
	
	public static void showRewardVideo(ADSuccessDelegate pSuccessDelegate, ADFailDelegate pFailDelegate)
	{
		if (Advertisement.IsReady("rewardedVideo"))		// Check if UnityAds ready
		{
			successDelegate = pSuccessDelegate;
			failDelegate = pFailDelegate;
			
			var options = new ShowOptions { resultCallback = showRewardVideoResultHandler };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			pFailDelegate.Invoke("No Rewarded video available");
		}
	}
	
	private static void showRewardVideoResultHandler( ShowResult showResult)
	{
		switch (showResult)
		{
			case ShowResult.Finished:
				successDelegate.Invoke();
				break;
			// Skipping a rewarded ad counts as failure, so the success callback is not called.
			case ShowResult.Skipped:
				failDelegate.Invoke("The ad was skipped before end");
				break;
			case ShowResult.Failed:
				failDelegate.Invoke("The ad was failed to be shown");
				break;
		}
	}
	
	
	public static void showVideo(ADSuccessDelegate pSuccessDelegate, ADFailDelegate pFailDelegate)
	{
		if (Advertisement.IsReady("video"))		// Check if UnityAds ready
		{
			successDelegate = pSuccessDelegate;
			failDelegate = pFailDelegate;
			
			var options = new ShowOptions { resultCallback = showVideoResultHandler };
			Advertisement.Show("video", options);
		}
		else
		{
			pFailDelegate.Invoke("No video available");
		}
	}
	
	private static void showVideoResultHandler( ShowResult showResult)
	{
		switch (showResult)
		{
			case ShowResult.Finished:
				successDelegate.Invoke();
				break;
			// Unlike the rewarded handler, a skipped plain video is reported as success.
			case ShowResult.Skipped:
				successDelegate.Invoke();
				break;
			case ShowResult.Failed:
				failDelegate.Invoke("The ad was failed to be shown");
				break;
		}
	}
}
