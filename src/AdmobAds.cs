/*
 * Drives AdMob for banners and interstitials and serves video requests with the interstitial, so
 * video readiness, loading and showing are the interstitial's.
 */
using UnityEngine;

public class AdmobAds : AdsProvider
{
	public override void Init()
	{
		base.Init();

		// base.Init only sets its flag; the SDK call below runs on every Init.
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
	}

	public override void ShowBanner()
	{
		// The banner is named defaultBanner, the name RemoveBanner uses to take it down.
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
	}

	public override void RemoveBanner()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
	}

	public override bool IsInterstitialReady()
	{
		return admob.Admob.Instance().isInterstitialReady();
	}

	public override void LoadInterstitial()
	{
		admob.Admob.Instance().loadInterstitial();
	}

	public override void ShowInterstitial()
	{
		admob.Admob.Instance().showInterstitial();
	}

	public override bool IsVideoReady()
	{
		return IsInterstitialReady();
	}

	public override void LoadVideoAds()
	{
		LoadInterstitial();
	}

	public override void ShowVideoAds(System.Action<bool> showAction)
	{
		base.ShowVideoAds(showAction);
		ShowInterstitial();
	}
}
