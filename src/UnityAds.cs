/*
 * Serves rewarded video through Unity Ads on the rewardedVideo placement; banners and
 * interstitials keep the base defaults of showing nothing and never being ready.
 */
using UnityEngine;

public class UnityAds : AdsProvider
{
	public const string UNITY_ADS_REWARDED_AD_ZONE = "rewardedVideo";

	public override bool IsVideoReady()
	{
		return UnityEngine.Advertisements.Advertisement.IsReady(UNITY_ADS_REWARDED_AD_ZONE);
	}

	public override void ShowVideoAds(System.Action<bool> showAction)
	{
		base.ShowVideoAds(showAction);

		UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
		// Failed and Skipped both report false and only Finished reports true, so only a fully
		// watched ad counts; a null callback is skipped.
		options.resultCallback = (UnityEngine.Advertisements.ShowResult result) =>
		{
			switch( result )
			{
			case UnityEngine.Advertisements.ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				if( showAction != null ) showAction(false);
				break;

			case UnityEngine.Advertisements.ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				if( showAction != null ) showAction(false);
				break;

			case UnityEngine.Advertisements.ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				if( showAction != null ) showAction(true);
				break;
			}
		};

		UnityEngine.Advertisements.Advertisement.Show(UNITY_ADS_REWARDED_AD_ZONE, options);
	}
}
