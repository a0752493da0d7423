/*
 * Routes every ad call to a provider: AdMob for banners and interstitials, and Unity Ads for
 * rewarded video. Init must run first, because the provider fields are null until it does.
 */
using UnityEngine;

public static class AdsManager
{
    private static IAdsProvider _bannerProvider;
    private static IAdsProvider _interstitialProvider;
    private static IAdsProvider _videoProvider;

	public static void Init()
    {
        var admob = new AdmobAds();
        var unity = new UnityAds();

        // One AdmobAds object fills both the banner and the interstitial role, so its Init is
        // called twice.
        _bannerProvider = admob;
        _interstitialProvider = admob;
        _videoProvider = unity;

        _bannerProvider.Init();
		_interstitialProvider.Init();
		_videoProvider.Init();
	}

	public static void ShowBanner()
	{
		_bannerProvider.ShowBanner();
	}

	public static void RemoveBanner()
	{
		_bannerProvider.RemoveBanner();
	}

	public static void LoadInterstitial()
	{
		_interstitialProvider.LoadInterstitial();
	}

	public static bool IsInterstitialReady()
	{
		return _interstitialProvider.IsInterstitialReady();
	}

	public static void ShowInterstitial()
	{
		_interstitialProvider.ShowInterstitial();
	}

	public static bool IsVideoAdsReady()
	{
		return _videoProvider.IsVideoReady();
	}

	public static void LoadVideoAds()
	{
		_videoProvider.LoadVideoAds();
	}

	/// <summary>
	/// Passes no callback, so the caller learns nothing about how the video ended.
	/// </summary>
	public static void ShowVideoAds()
	{
		_videoProvider.ShowVideoAds(null);
	}
}
